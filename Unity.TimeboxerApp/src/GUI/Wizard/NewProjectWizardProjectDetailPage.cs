using System;
using System.Drawing;
using System.Windows.Forms;

namespace Unity.TimeboxerApp.GUI.Wizard
{
    /// <summary>The page that names the project.</summary>
    public class NewProjectWizardProjectDetailPage : NewProjectWizardPage
    {
        private Label lblProjectName;
        private TextBox txtProjectName;

        public NewProjectWizardProjectDetailPage(WizardModel wizardModel)
        {
            SetWizardModel(wizardModel);
            lblProjectName = new Label();
            lblProjectName.AutoSize = true;
            lblProjectName.Location = new Point(8, 20);
            lblProjectName.Text = MessageLoader.GetControlLabel(this, "ProjectName");
            txtProjectName = new TextBox();
            txtProjectName.Name = "txtProjectName";
            txtProjectName.Location = new Point(8, 44);
            txtProjectName.Width = 360;
            // Set before TextChanged is attached, so loading the name does not write it back to
            // the model.
            txtProjectName.Text = wizardModel.ProjectName;
            txtProjectName.TextChanged += new EventHandler(txtProjectName_TextChanged);
            pnlRight.Controls.Add(lblProjectName);
            pnlRight.Controls.Add(txtProjectName);
        }

        private void txtProjectName_TextChanged(object sender, EventArgs e)
        {
            // Every keystroke updates the model; other pages show the new name once RefreshDetails
            // runs on the next page leave.
            WizardModel.ProjectName = txtProjectName.Text;
        }
    }
}
