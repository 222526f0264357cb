/*
 * A modal dialog in which the user adds a comment when a timebox is closed or reopened. The title
 * and description come from MessageLoader, keyed by the requested status. On OK, the comment is
 * formatted with a status-specific mask and appended to the caller's TimeboxDTO.Notes in place.
 * Cancel closes through its DialogResult and leaves Notes untouched.
 */
using System;
using System.Windows.Forms;
using Unity.TimeboxerApp.GUI.Dashboard;
using Unity.TimeboxerCore.DTO;
using Unity.WidgitLibrary;
using ButtonBase = Unity.WidgitLibrary.ButtonBase;
using TextBoxBase = Unity.WidgitLibrary.TextBoxBase;

namespace Unity.TimeboxerApp.GUI.Dialog
{
    public class CloseReopenTimeboxDialog : FormBase
    {
        public CloseReopenTimeboxDialog(TimeboxDTO timebox, TimeboxerDisplayState displayState, TimeboxStatus newStatus)
        {
            _timebox = timebox;
            _newStatus = newStatus;

            InitializeComponent();
            // The style is applied after InitializeComponent, so it covers the controls that call
            // creates.
            Style = displayState.DisplayStyle;

            // Any status other than CLOSED is treated as reopening.
            if (newStatus == TimeboxStatus.CLOSED)
            {
                Text = gpComments.Text = MessageLoader.GetControlLabel(this, "TitleClosing");
                lblDescription.Text = MessageLoader.GetControlLabel(this, "DescriptionClosing");
            }
            else
            {
                Text = gpComments.Text = MessageLoader.GetControlLabel(this, "TitleReopening");
                lblDescription.Text = MessageLoader.GetControlLabel(this, "DescriptionReopening");
            }

            cmdCancel.Text =  MessageLoader.GetControlLabel(this, "Cancel");
            cmdOk.Text = MessageLoader.GetControlLabel(this, "Ok");
        }

        private readonly TimeboxDTO _timebox;
        private readonly TimeboxStatus _newStatus;


        #region UI events
        /// <summary>
        /// The handler runs before the form closes, since cmdOk's DialogResult ends the dialog
        /// after the click.
        /// </summary>
        private void cmdOk_Click(object sender, EventArgs e)
        {
            if (_newStatus == TimeboxStatus.CLOSED)
            {
                // The mask supplies the placement of the comment as {0} and any separator. If
                // Notes is null, C# concatenation treats it as empty.
                _timebox.Notes += String.Format(MessageLoader.GetControlLabel(this, "ClosingCommentMask"), txtComments.Text);
            }
            else
            {
                _timebox.Notes += String.Format(MessageLoader.GetControlLabel(this, "ReopeningCommentMask"), txtComments.Text);
            }
        }
        #endregion




        #region Windows generated code

        private System.ComponentModel.IContainer components;
        private GroupBoxBase gpComments;
        private LabelBase lblDescription;
        private TextBoxBase txtComments;
        private ButtonBase cmdOk;
        private ButtonBase cmdCancel;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.gpComments = new GroupBoxBase(this.components);
            this.lblDescription = new LabelBase(this.components);
            this.txtComments = new TextBoxBase();
            this.cmdOk = new ButtonBase();
            this.cmdCancel = new ButtonBase();
            this.gpComments.SuspendLayout();
            this.SuspendLayout();
            // 
            // gpComments
            // 
            this.gpComments.Anchor = ((AnchorStyles.Top | AnchorStyles.Bottom) 
                | AnchorStyles.Left) 
                | AnchorStyles.Right;
            this.gpComments.Controls.Add(this.lblDescription);
            this.gpComments.Controls.Add(this.txtComments);
            this.gpComments.ForeColor = System.Drawing.Color.Purple;
            this.gpComments.Location = new System.Drawing.Point(3, 4);
            this.gpComments.Name = "gpComments";
            this.gpComments.Size = new System.Drawing.Size(348, 119);
            this.gpComments.TabIndex = 0;
            this.gpComments.TabStop = false;
            // 
            // lblDescription
            // 
            this.lblDescription.AutoSize = true;
            this.lblDescription.BackColor = System.Drawing.Color.Transparent;
            this.lblDescription.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDescription.ForeColor = System.Drawing.Color.Purple;
            this.lblDescription.Location = new System.Drawing.Point(9, 16);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new System.Drawing.Size(0, 12);
            this.lblDescription.TabIndex = 1;
            // 
            // txtComments
            // 
            this.txtComments.Anchor = ((AnchorStyles.Top | AnchorStyles.Bottom) 
                | AnchorStyles.Left) 
                | AnchorStyles.Right;
            this.txtComments.BackColor = System.Drawing.SystemColors.Window;
            this.txtComments.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtComments.ForeColor = System.Drawing.Color.Black;
            this.txtComments.IsEditable = true;
            this.txtComments.Location = new System.Drawing.Point(6, 45);
            this.txtComments.Multiline = true;
            this.txtComments.Name = "txtComments";
            this.txtComments.ScrollBars = ScrollBars.Horizontal;
            this.txtComments.Size = new System.Drawing.Size(332, 68);
            this.txtComments.TabIndex = 0;
            // 
            // cmdOk
            // 
            this.cmdOk.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
            this.cmdOk.BackColor = System.Drawing.Color.Transparent;
            this.cmdOk.DialogResult = DialogResult.OK;
            this.cmdOk.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmdOk.ForeColor = System.Drawing.Color.DimGray;
            this.cmdOk.Location = new System.Drawing.Point(195, 130);
            this.cmdOk.Name = "cmdOk";
            this.cmdOk.Size = new System.Drawing.Size(75, 23);
            this.cmdOk.TabIndex = 1;
            this.cmdOk.Text = "OK";
            this.cmdOk.UseVisualStyleBackColor = true;
            this.cmdOk.Click += new System.EventHandler(this.cmdOk_Click);
            // 
            // cmdCancel
            // 
            this.cmdCancel.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
            this.cmdCancel.BackColor = System.Drawing.Color.Transparent;
            this.cmdCancel.DialogResult = DialogResult.Cancel;
            this.cmdCancel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmdCancel.ForeColor = System.Drawing.Color.DimGray;
            this.cmdCancel.Location = new System.Drawing.Point(276, 130);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new System.Drawing.Size(75, 23);
            this.cmdCancel.TabIndex = 2;
            this.cmdCancel.Text = "Cancel";
            this.cmdCancel.UseVisualStyleBackColor = true;
            // 
            // CloseReopenTimeboxDialog
            // 
            this.AcceptButton = this.cmdOk;
            this.ClientSize = new System.Drawing.Size(354, 164);
            this.Controls.Add(this.cmdCancel);
            this.Controls.Add(this.cmdOk);
            this.Controls.Add(this.gpComments);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CloseReopenTimeboxDialog";
            this.ShowIcon = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.gpComments.ResumeLayout(false);
            this.gpComments.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
