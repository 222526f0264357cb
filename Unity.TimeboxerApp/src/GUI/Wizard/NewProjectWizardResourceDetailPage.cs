namespace Unity.TimeboxerApp.GUI.Wizard
{
    /// <summary>The page that sets the number and names of the project's resources.</summary>
    public class NewProjectWizardResourceDetailPage : NewProjectWizardListPage
    {
        public NewProjectWizardResourceDetailPage(WizardModel wizardModel)
            : base(wizardModel, wizardModel.Resources, "Resources")
        {
        }
    }
}
