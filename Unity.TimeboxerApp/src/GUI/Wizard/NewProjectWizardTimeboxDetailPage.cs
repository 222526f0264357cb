namespace Unity.TimeboxerApp.GUI.Wizard
{
    /// <summary>The page that sets the number and names of the project's timeboxes.</summary>
    public class NewProjectWizardTimeboxDetailPage : NewProjectWizardListPage
    {
        public NewProjectWizardTimeboxDetailPage(WizardModel wizardModel)
            : base(wizardModel, wizardModel.Timeboxes, "Timeboxes")
        {
        }
    }
}
