using Unity.WidgitLibrary;
namespace Unity.TimeboxerApp.GUI.Wizard
{
    partial class FormNewProjectWizard
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormNewProjectWizard));
            this.wpStart = new Crownwood.DotNetMagic.Controls.WizardPage();
            this.wpProjectDetails = new Crownwood.DotNetMagic.Controls.WizardPage();
            this.wpTimeboxDetails = new Crownwood.DotNetMagic.Controls.WizardPage();
            this.wpResourceDetails = new Crownwood.DotNetMagic.Controls.WizardPage();
            this.wpTaskDetails = new Crownwood.DotNetMagic.Controls.WizardPage();
            this.wpConfirmation = new Crownwood.DotNetMagic.Controls.WizardPage();
            this.chkDoNotShow = new Unity.WidgitLibrary.CheckBoxBase(this.components);
            this.WizardControlField.SuspendLayout();
            this.SuspendLayout();
            // 
            // WizardControlField
            // 
            this.WizardControlField.Controls.Add(this.chkDoNotShow);

            // 
            // _panelTop
            // 
            this.WizardControlField.HeaderPanel.BackColor = System.Drawing.SystemColors.Window;
            this.WizardControlField.HeaderPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.WizardControlField.HeaderPanel.Location = new System.Drawing.Point(0, 0);
            this.WizardControlField.HeaderPanel.Name = "_panelTop";
            this.WizardControlField.HeaderPanel.Size = new System.Drawing.Size(587, 80);
            this.WizardControlField.HeaderPanel.TabIndex = 1;
            this.WizardControlField.Picture = ((System.Drawing.Image)(resources.GetObject("WizardControlField.Picture")));
            this.WizardControlField.SelectedIndex = 0;
            this.WizardControlField.Size = new System.Drawing.Size(587, 353);
            // 
            // _panelBottom
            // 
            this.WizardControlField.TrailerPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this.WizardControlField.TrailerPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.WizardControlField.TrailerPanel.Location = new System.Drawing.Point(0, 305);
            this.WizardControlField.TrailerPanel.Name = "_panelBottom";
            this.WizardControlField.TrailerPanel.Size = new System.Drawing.Size(587, 48);
            this.WizardControlField.TrailerPanel.TabIndex = 2;
            this.WizardControlField.WizardPages.AddRange(new Crownwood.DotNetMagic.Controls.WizardPage[] {
            this.wpStart,
            this.wpProjectDetails,
            this.wpTimeboxDetails,
            this.wpResourceDetails,
            this.wpTaskDetails,
            this.wpConfirmation});
            this.WizardControlField.WizardPageLeave += new Crownwood.DotNetMagic.Controls.WizardControl.WizardPageHandler(this.WizardControlField_WizardPageLeave);
            this.WizardControlField.FinishClick += new System.EventHandler(this.WizardControlField_FinishClick);
            // 
            // wpStart
            // 
            this.wpStart.CaptionTitle = "Start";
            this.wpStart.FullPage = false;
            this.wpStart.InactiveBackColor = System.Drawing.Color.Empty;
            this.wpStart.InactiveTextBackColor = System.Drawing.Color.Empty;
            this.wpStart.InactiveTextColor = System.Drawing.Color.Empty;
            this.wpStart.Location = new System.Drawing.Point(0, 0);
            this.wpStart.Name = "wpStart";
            this.wpStart.SelectBackColor = System.Drawing.Color.Empty;
            this.wpStart.SelectTextBackColor = System.Drawing.Color.Empty;
            this.wpStart.SelectTextColor = System.Drawing.Color.Empty;
            this.wpStart.Size = new System.Drawing.Size(587, 225);
            this.wpStart.SubTitle = "";
            this.wpStart.TabIndex = 4;
            this.wpStart.Title = "Start";
            this.wpStart.ToolTip = "Start";
            // 
            // wpProjectDetails
            // 
            this.wpProjectDetails.CaptionTitle = "Add Project Details";
            this.wpProjectDetails.FullPage = false;
            this.wpProjectDetails.InactiveBackColor = System.Drawing.Color.Empty;
            this.wpProjectDetails.InactiveTextBackColor = System.Drawing.Color.Empty;
            this.wpProjectDetails.InactiveTextColor = System.Drawing.Color.Empty;
            this.wpProjectDetails.Location = new System.Drawing.Point(0, 0);
            this.wpProjectDetails.Name = "wpProjectDetails";
            this.wpProjectDetails.SelectBackColor = System.Drawing.Color.Empty;
            this.wpProjectDetails.Selected = false;
            this.wpProjectDetails.SelectTextBackColor = System.Drawing.Color.Empty;
            this.wpProjectDetails.SelectTextColor = System.Drawing.Color.Empty;
            this.wpProjectDetails.Size = new System.Drawing.Size(587, 225);
            this.wpProjectDetails.SubTitle = "Add Project Details";
            this.wpProjectDetails.TabIndex = 5;
            this.wpProjectDetails.Title = "Project Details";
            this.wpProjectDetails.ToolTip = "Add Project Details";
            // 
            // wpTimeboxDetails
            // 
            this.wpTimeboxDetails.CaptionTitle = "Add Timebox Details";
            this.wpTimeboxDetails.FullPage = false;
            this.wpTimeboxDetails.InactiveBackColor = System.Drawing.Color.Empty;
            this.wpTimeboxDetails.InactiveTextBackColor = System.Drawing.Color.Empty;
            this.wpTimeboxDetails.InactiveTextColor = System.Drawing.Color.Empty;
            this.wpTimeboxDetails.Location = new System.Drawing.Point(0, 0);
            this.wpTimeboxDetails.Name = "wpTimeboxDetails";
            this.wpTimeboxDetails.SelectBackColor = System.Drawing.Color.Empty;
            this.wpTimeboxDetails.Selected = false;
            this.wpTimeboxDetails.SelectTextBackColor = System.Drawing.Color.Empty;
            this.wpTimeboxDetails.SelectTextColor = System.Drawing.Color.Empty;
            this.wpTimeboxDetails.Size = new System.Drawing.Size(587, 225);
            this.wpTimeboxDetails.SubTitle = "Add Timebox Details";
            this.wpTimeboxDetails.TabIndex = 6;
            this.wpTimeboxDetails.Title = "Timebox Details";
            this.wpTimeboxDetails.ToolTip = "Add Timebox Details";
            // 
            // wpResourceDetails
            // 
            this.wpResourceDetails.CaptionTitle = "Add Resource Details";
            this.wpResourceDetails.FullPage = false;
            this.wpResourceDetails.InactiveBackColor = System.Drawing.Color.Empty;
            this.wpResourceDetails.InactiveTextBackColor = System.Drawing.Color.Empty;
            this.wpResourceDetails.InactiveTextColor = System.Drawing.Color.Empty;
            this.wpResourceDetails.Location = new System.Drawing.Point(0, 0);
            this.wpResourceDetails.Name = "wpResourceDetails";
            this.wpResourceDetails.SelectBackColor = System.Drawing.Color.Empty;
            this.wpResourceDetails.Selected = false;
            this.wpResourceDetails.SelectTextBackColor = System.Drawing.Color.Empty;
            this.wpResourceDetails.SelectTextColor = System.Drawing.Color.Empty;
            this.wpResourceDetails.Size = new System.Drawing.Size(587, 225);
            this.wpResourceDetails.SubTitle = "Add Resource Details";
            this.wpResourceDetails.TabIndex = 7;
            this.wpResourceDetails.Title = "Resource Details";
            this.wpResourceDetails.ToolTip = "Add Resource Details";
            // 
            // wpTaskDetails
            // 
            this.wpTaskDetails.CaptionTitle = "Add Task Details";
            this.wpTaskDetails.FullPage = false;
            this.wpTaskDetails.InactiveBackColor = System.Drawing.Color.Empty;
            this.wpTaskDetails.InactiveTextBackColor = System.Drawing.Color.Empty;
            this.wpTaskDetails.InactiveTextColor = System.Drawing.Color.Empty;
            this.wpTaskDetails.Location = new System.Drawing.Point(0, 0);
            this.wpTaskDetails.Name = "wpTaskDetails";
            this.wpTaskDetails.SelectBackColor = System.Drawing.Color.Empty;
            this.wpTaskDetails.Selected = false;
            this.wpTaskDetails.SelectTextBackColor = System.Drawing.Color.Empty;
            this.wpTaskDetails.SelectTextColor = System.Drawing.Color.Empty;
            this.wpTaskDetails.Size = new System.Drawing.Size(587, 225);
            this.wpTaskDetails.SubTitle = "Add Task Details";
            this.wpTaskDetails.TabIndex = 8;
            this.wpTaskDetails.Title = "Task Details";
            this.wpTaskDetails.ToolTip = "Add Task Details";
            // 
            // wpConfirmation
            // 
            this.wpConfirmation.CaptionTitle = "Confirmation";
            this.wpConfirmation.FullPage = false;
            this.wpConfirmation.InactiveBackColor = System.Drawing.Color.Empty;
            this.wpConfirmation.InactiveTextBackColor = System.Drawing.Color.Empty;
            this.wpConfirmation.InactiveTextColor = System.Drawing.Color.Empty;
            this.wpConfirmation.Location = new System.Drawing.Point(0, 0);
            this.wpConfirmation.Name = "wpConfirmation";
            this.wpConfirmation.SelectBackColor = System.Drawing.Color.Empty;
            this.wpConfirmation.Selected = false;
            this.wpConfirmation.SelectTextBackColor = System.Drawing.Color.Empty;
            this.wpConfirmation.SelectTextColor = System.Drawing.Color.Empty;
            this.wpConfirmation.Size = new System.Drawing.Size(587, 225);
            this.wpConfirmation.SubTitle = "Confirm Project Choices";
            this.wpConfirmation.TabIndex = 9;
            this.wpConfirmation.Title = "Confirmation";
            this.wpConfirmation.ToolTip = "Confirm Project Choices";
            // 
            // chkDoNotShow
            // 
            this.chkDoNotShow.AutoSize = true;
            this.chkDoNotShow.BackColor = System.Drawing.Color.Transparent;
            this.chkDoNotShow.ForeColor = System.Drawing.Color.Black;
            this.chkDoNotShow.Location = new System.Drawing.Point(9, 325);
            this.chkDoNotShow.Name = "chkDoNotShow";
            this.chkDoNotShow.Size = new System.Drawing.Size(119, 17);
            this.chkDoNotShow.TabIndex = 3;
            this.chkDoNotShow.Text = "Do not show wizard";
            this.chkDoNotShow.UseVisualStyleBackColor = false;
            this.chkDoNotShow.CheckedChanged += new System.EventHandler(this.chkDoNotShow_CheckedChanged);
            // 
            // FormNewProjectWizard
            // 
            this.ClientSize = new System.Drawing.Size(587, 353);

            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "FormNewProjectWizard";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "New Project Wizard";
            this.WizardControlField.ResumeLayout(false);
            this.WizardControlField.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private Crownwood.DotNetMagic.Controls.WizardPage wpStart;
        private Crownwood.DotNetMagic.Controls.WizardPage wpProjectDetails;
        private Crownwood.DotNetMagic.Controls.WizardPage wpTimeboxDetails;
        private Crownwood.DotNetMagic.Controls.WizardPage wpResourceDetails;
        private Crownwood.DotNetMagic.Controls.WizardPage wpTaskDetails;
        private Crownwood.DotNetMagic.Controls.WizardPage wpConfirmation;
        private CheckBoxBase chkDoNotShow;
    }
}
