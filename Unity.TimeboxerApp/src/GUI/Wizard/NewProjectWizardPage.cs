using System;
using System.Drawing;
using System.Windows.Forms;
using Unity.TimeboxerApp.Properties;

namespace Unity.TimeboxerApp.GUI.Wizard
{
    /// <summary>
    /// Base of the wizard's pages: on the left the splash image and a summary of the project so far
    /// (its name and numbers of timeboxes, resources and tasks), on the right the page's own controls.
    /// </summary>
    public class NewProjectWizardPage : UserControl
    {
        protected Panel pnlLeft;
        protected Panel pnlRight;
        /// <summary>
        /// Index 0 is the project name, then timeboxes, resources and tasks; the visibility setters
        /// and the masks in RefreshDetails use the same order.
        /// </summary>
        private readonly Label[] _details = new Label[4];
        private WizardModel _wizardModel;

        public NewProjectWizardPage()
        {
            pnlLeft = new Panel();
            pnlRight = new Panel();
            pnlLeft.Name = "pnlLeft";
            pnlLeft.Dock = DockStyle.Left;
            pnlLeft.Width = 180;
            pnlLeft.BackgroundImageLayout = ImageLayout.Stretch;
            pnlRight.Name = "pnlRight";
            pnlRight.Dock = DockStyle.Fill;
            for (int i = 0; i < _details.Length; i++)
            {
                _details[i] = new Label();
                _details[i].Name = "lblDetail" + i;
                _details[i].AutoSize = true;
                _details[i].BackColor = Color.Transparent;
                // Stacked 22 pixels apart: y = 100, 122, 144, 166.
                _details[i].Location = new Point(8, 100 + 22 * i);
                pnlLeft.Controls.Add(_details[i]);
            }
            _details[0].Font = new Font(Font, FontStyle.Bold);
            // Docking is laid out from the last added control back, so pnlLeft takes the left edge
            // first and pnlRight fills what is left. The other order would let the fill panel
            // cover the whole page.
            Controls.Add(pnlRight);
            Controls.Add(pnlLeft);
            Size = new Size(587, 225);
            SplashImageVisible = true;
        }

        public bool SplashImageVisible
        {
            set { pnlLeft.BackgroundImage = value ? Resources.tbSplash : null; }
        }

        public bool ProjectDetailVisible
        {
            set { _details[0].Visible = value; }
        }

        public bool TimeboxesDetailVisible
        {
            set { _details[1].Visible = value; }
        }

        public bool ResourcesDetailVisible
        {
            set { _details[2].Visible = value; }
        }

        public bool TasksDetailVisible
        {
            set { _details[3].Visible = value; }
        }

        protected WizardModel WizardModel
        {
            get { return _wizardModel; }
        }

        /// <summary>
        /// Pages pass in the model through this method rather than the base constructor;
        /// WizardModel stays null until it is called.
        /// </summary>
        public void SetWizardModel(WizardModel wizardModel)
        {
            _wizardModel = wizardModel;
        }

        /// <summary>Shows the project's name and its numbers of timeboxes, resources and tasks.</summary>
        public void RefreshDetails(string projectName, int timeboxes, int resources, int tasks)
        {
            object[] values = { projectName, timeboxes, resources, tasks };
            string[] masks = { "ProjectDetailMask", "TimeboxesDetailMask", "ResourcesDetailMask", "TasksDetailMask" };
            for (int i = 0; i < _details.Length; i++)
            {
                // Each mask is formatted with one value, at {0}.
                _details[i].Text = String.Format(MessageLoader.GetControlLabel(typeof(NewProjectWizardPage), masks[i]), values[i]);
            }
        }
    }
}
