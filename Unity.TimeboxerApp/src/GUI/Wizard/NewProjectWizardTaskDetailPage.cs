namespace Unity.TimeboxerApp.GUI.Wizard
{
    /// <summary>The page that sets the number and names of the project's tasks.</summary>
    public class NewProjectWizardTaskDetailPage : NewProjectWizardListPage
    {
        public NewProjectWizardTaskDetailPage(WizardModel wizardModel)
            : base(wizardModel, wizardModel.Tasks, "Tasks")
        {
        }
    }
}
