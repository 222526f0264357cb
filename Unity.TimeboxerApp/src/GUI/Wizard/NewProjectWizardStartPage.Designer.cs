using Unity.WidgitLibrary;
namespace Unity.TimeboxerApp.GUI.Wizard {
    partial class NewProjectWizardStartPage {
        private System.ComponentModel.IContainer components;
        private LabelBase lblStartTitle;
        private LabelBase lblStartText;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.lblStartText = new Unity.WidgitLibrary.LabelBase(this.components);
            this.lblStartTitle = new Unity.WidgitLibrary.LabelBase(this.components);
            this.pnlLeft.SuspendLayout();
            this.pnlRight.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlRight
            // 
            this.pnlRight.Controls.Add(lblStartText);
            this.pnlRight.Controls.Add(lblStartTitle);
            // 
            // lblStartText
            // 
            this.lblStartText.AutoSize = true;
            this.lblStartText.BackColor = System.Drawing.Color.Transparent;
            this.lblStartText.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblStartText.ForeColor = System.Drawing.Color.Black;
            this.lblStartText.Location = new System.Drawing.Point(8, 73);
            this.lblStartText.Name = "lblStartText";
            this.lblStartText.Size = new System.Drawing.Size(207, 60);
            this.lblStartText.TabIndex = 1;
            // 
            // lblStartTitle
            // 
            this.lblStartTitle.AutoSize = true;
            this.lblStartTitle.BackColor = System.Drawing.Color.Transparent;
            this.lblStartTitle.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblStartTitle.ForeColor = System.Drawing.Color.Black;
            this.lblStartTitle.Location = new System.Drawing.Point(6, 16);
            this.lblStartTitle.Name = "lblStartTitle";
            this.lblStartTitle.Size = new System.Drawing.Size(225, 44);
            this.lblStartTitle.TabIndex = 0;
            // 
            // NewProjectWizardStartPage
            // 
            this.Name = "NewProjectWizardStartPage";
            this.pnlLeft.ResumeLayout(false);
            this.pnlLeft.PerformLayout();
            this.pnlRight.ResumeLayout(false);
            this.pnlRight.PerformLayout();
            this.ResumeLayout(false);
        }

    }
}
