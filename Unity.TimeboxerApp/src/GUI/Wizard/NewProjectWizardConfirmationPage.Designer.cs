namespace Unity.TimeboxerApp.GUI.Wizard
{
    partial class NewProjectWizardConfirmationPage
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private Unity.WidgitLibrary.LabelBase lblStartText;
        private Unity.WidgitLibrary.LabelBase lblStartTitle;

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

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NewProjectWizardConfirmationPage));
            this.lblStartText = new Unity.WidgitLibrary.LabelBase(this.components);
            this.lblStartTitle = new Unity.WidgitLibrary.LabelBase(this.components);
            this.pnlRight.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlRight
            // 
            this.pnlRight.Controls.Add(this.lblStartText);
            this.pnlRight.Controls.Add(this.lblStartTitle);
            // 
            // lblStartText
            // 
            this.lblStartText.AutoSize = true;
            this.lblStartText.BackColor = System.Drawing.Color.Transparent;
            this.lblStartText.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblStartText.ForeColor = System.Drawing.Color.Black;
            this.lblStartText.Location = new System.Drawing.Point(8, 74);
            this.lblStartText.Name = "lblStartText";
            this.lblStartText.Size = new System.Drawing.Size(217, 120);
            this.lblStartText.TabIndex = 3;
            this.lblStartText.Text = resources.GetString("lblStartText.Text");
            // 
            // lblStartTitle
            // 
            this.lblStartTitle.AutoSize = true;
            this.lblStartTitle.BackColor = System.Drawing.Color.Transparent;
            this.lblStartTitle.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblStartTitle.ForeColor = System.Drawing.Color.Black;
            this.lblStartTitle.Location = new System.Drawing.Point(6, 17);
            this.lblStartTitle.Name = "lblStartTitle";
            this.lblStartTitle.Size = new System.Drawing.Size(200, 22);
            this.lblStartTitle.TabIndex = 2;
            this.lblStartTitle.Text = "New Project Complete";
            // 
            // NewProjectWizardConfirmationPage
            // 
            this.Name = "NewProjectWizardConfirmationPage";
            this.pnlRight.ResumeLayout(false);
            this.pnlRight.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
