using System;
using System.Windows.Forms;
using Unity.TimeboxerApp.GUI.Wizard;

namespace Unity.TimeboxerApp.GUI
{
    // New projects through the wizard, and the wizard view of the loaded project (View menu).
    public partial class MDIMain
    {
        internal ToolStripMenuItem wizardViewToolStripMenuItem;

        partial void ShowNewProjectWizard(ref bool shown)
        {
            using (FormNewProjectWizard wizard = new FormNewProjectWizard(_model, this, true))
            {
                wizard.ShowDialog(this);
            }
            shown = true;
        }

        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            wizardViewToolStripMenuItem = new ToolStripMenuItem(MessageLoader.GetControlLabel(this, "WizardView"));
            wizardViewToolStripMenuItem.Click += new EventHandler(ShowWizardView);
            viewMenu.DropDownItems.Add(wizardViewToolStripMenuItem);
        }

        /// <summary>Opens the wizard on the loaded project to rename, add or remove its items.</summary>
        public void ShowWizardView(object sender, EventArgs e)
        {
            using (FormNewProjectWizard wizard = new FormNewProjectWizard(_model, this, false))
            {
                wizard.ShowDialog(this);
            }
        }
    }
}
