using Unity.TimeboxerCore;
using Unity.TimeboxerCore.DTO;

namespace Unity.TimeboxerApp.GUI.Wizard
{
    /// <summary>
    /// Makes the wizard's model: empty lists for a new project, or, for the wizard view, the loaded
    /// project's name and the kinds of item the wizard itself creates (top-level timeboxes, the
    /// resources, the tasks outside any timebox), each committed and tagged with its DTO.
    /// </summary>
    public class WizardModelFactory
    {
        private readonly TimeboxerModel _model;
        private readonly bool _newProject;

        public WizardModelFactory(TimeboxerModel model, bool newProject)
        {
            _model = model;
            _newProject = newProject;
        }

        public WizardModel CreateWizardModel()
        {
            if (_newProject)
            {
                return new WizardModel(true, MessageLoader.GetControlLabel(this, "NewProjectName"));
            }
            WizardModel wizardModel = new WizardModel(false, _model.GetTimeboxFacade().GetTimebox(0).Title);
            foreach (TimeboxDTO timebox in _model.GetTimeboxFacade().GetTimeboxes(0))
            {
                wizardModel.Timeboxes.Add(new WizardListItem(timebox.Id, timebox.Title, true, timebox));
            }
            foreach (ResourceDTO resource in _model.GetResourceFacade().GetResources(0))
            {
                wizardModel.Resources.Add(new WizardListItem(resource.Id, resource.FullName, true, resource));
            }
            foreach (TaskDTO task in _model.GetTaskFacade().GetTasks(0))
            {
                wizardModel.Tasks.Add(new WizardListItem(task.Id, task.Name, true, task));
            }
            return wizardModel;
        }
    }
}
