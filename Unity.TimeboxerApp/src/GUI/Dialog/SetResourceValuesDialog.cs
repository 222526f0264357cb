using System;
using System.Windows.Forms;
using UniError;
using Unity.TimeboxerCore;
using Unity.TimeboxerCore.DTO;
using Unity.TimeboxerCore.Exceptions;
using Unity.WidgitLibrary;
using ButtonBase = Unity.WidgitLibrary.ButtonBase;
using TextBoxBase = Unity.WidgitLibrary.TextBoxBase;

namespace Unity.TimeboxerApp.GUI.Dialog
{
    /// <summary>
    /// Creates a resource (id 0) or edits the properties of one. OK writes the name; a name another
    /// resource has is refused with the message catalogue's text and the dialog stays open.
    /// </summary>
    public class SetResourceValuesDialog : FormBase
    {
        private TimeboxerModel _model;
        private int _resourceId;

        public SetResourceValuesDialog(TimeboxerModel model, int resourceId, TimeboxerDisplayState displayState)
        {
            _model = model;
            _resourceId = resourceId;
            InitializeComponent();
            Style = displayState.DisplayStyle;
            // "TitleNew" and "TitleEdit" are message catalogue keys for this form. Id 0 is the
            // only value treated as a new resource.
            Text = MessageLoader.GetControlLabel(this, resourceId == 0 ? "TitleNew" : "TitleEdit");
            if (resourceId != 0)
            {
                // Setting the text raises txtName_TextChanged, which enables OK at once for an
                // existing resource with a non-blank name.
                txtName.Text = model.GetResourceFacade().GetResource(resourceId).FullName;
            }
        }

        /// <summary>
        /// The resource edited, or the one created once OK has been pressed.
        /// </summary>
        public int ResourceId
        {
            get { return _resourceId; }
        }

        private void cmdOk_Click(object sender, EventArgs e)
        {
            // The trimmed name is both checked and stored, the same text the blank test in
            // txtName_TextChanged uses.
            string name = txtName.Text.Trim();
            try
            {
                if (_resourceId == 0)
                {
                    _resourceId = _model.GetResourceFacade().CreateNewResource(new ResourceDTO(name)).Id;
                }
                else
                {
                    ResourceDTO other = _model.GetResourceFacade().GetResource(name);
                    // A match on the edited resource itself is no conflict, so saving an unchanged
                    // name succeeds.
                    if (other != null && other.Id != _resourceId)
                        throw new ResourceAlreadyExistsException(name);
                    ResourceDTO resource = _model.GetResourceFacade().GetResource(_resourceId);
                    resource.FullName = name;
                    _model.GetResourceFacade().UpdateResource(resource);
                }
                // Reached only when nothing was thrown. Setting DialogResult closes the modal
                // form, and ResourceId then returns the created or edited id.
                DialogResult = DialogResult.OK;
            }
            catch (ResourceAlreadyExistsException ex)
            {
                UniMessage message = UniErrorHandler.GetInstance().Messages.GetMessage(ex.MsgID);
                MessageBox.Show(this, message.Cause + "\n\n" + message.Tip, MessageLoader.GetMsgBoxTitle(this, "ResourceExists"),
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void txtName_TextChanged(object sender, EventArgs e)
        {
            cmdOk.Enabled = txtName.Text.Trim().Length > 0;
        }

        #region Windows generated code

        private System.ComponentModel.IContainer components;
        private LabelBase lblName;
        private TextBoxBase txtName;
        private ButtonBase cmdOk;
        private ButtonBase cmdCancel;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.lblName = new LabelBase(this.components);
            this.txtName = new TextBoxBase();
            this.cmdOk = new ButtonBase();
            this.cmdCancel = new ButtonBase();
            this.SuspendLayout();
            this.lblName.Name = "lblName";
            this.lblName.Text = "Name";
            this.lblName.BackColor = System.Drawing.Color.Transparent;
            this.lblName.Location = new System.Drawing.Point(10, 15);
            this.lblName.Size = new System.Drawing.Size(50, 20);
            this.txtName.Name = "txtName";
            this.txtName.Location = new System.Drawing.Point(65, 12);
            this.txtName.Size = new System.Drawing.Size(220, 20);
            this.txtName.TextChanged += new EventHandler(this.txtName_TextChanged);
            this.cmdOk.Name = "cmdOk";
            this.cmdOk.Text = "OK";
            this.cmdOk.Enabled = false;
            this.cmdOk.Location = new System.Drawing.Point(129, 45);
            this.cmdOk.Size = new System.Drawing.Size(75, 23);
            this.cmdOk.Click += new EventHandler(this.cmdOk_Click);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Text = "Cancel";
            this.cmdCancel.DialogResult = DialogResult.Cancel;
            this.cmdCancel.Location = new System.Drawing.Point(210, 45);
            this.cmdCancel.Size = new System.Drawing.Size(75, 23);
            this.AcceptButton = this.cmdOk;
            this.CancelButton = this.cmdCancel;
            this.ClientSize = new System.Drawing.Size(297, 80);
            this.Controls.Add(this.lblName);
            this.Controls.Add(this.txtName);
            this.Controls.Add(this.cmdOk);
            this.Controls.Add(this.cmdCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Name = "SetResourceValuesDialog";
            this.ResumeLayout(false);
        }

        #endregion
    }
}
