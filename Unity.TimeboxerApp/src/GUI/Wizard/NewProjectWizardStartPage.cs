/*
 * Builds the wizard's opening page: it hides the four detail sections, attaches the wizard model,
 * and fills both labels from one message key.
 */
using System.Windows.Forms;

namespace Unity.TimeboxerApp.GUI.Wizard {
	public partial class NewProjectWizardStartPage : NewProjectWizardPage {
		//--------------------------------------Constructor----------------------------------------
		public NewProjectWizardStartPage(WizardModel wizardModel) {
			InitializeComponent();
			ProjectDetailVisible = false;
			ResourcesDetailVisible = false;
			TasksDetailVisible = false;
			TimeboxesDetailVisible = false;
			SetWizardModel(wizardModel);
			string msgBoxKey = "Welcome";
			// A new project uses "Welcome", otherwise "Wizard View"; both are looked up under
			// NewProjectWizardPage.
			if (!wizardModel.NewProject) {
				msgBoxKey = "Wizard View";
			}
			this.lblStartText.Text = MessageLoader.GetMsgBoxText(typeof(NewProjectWizardPage), msgBoxKey);
			this.lblStartTitle.Text = MessageLoader.GetMsgBoxTitle(typeof(NewProjectWizardPage), msgBoxKey);
		}
	}
}
