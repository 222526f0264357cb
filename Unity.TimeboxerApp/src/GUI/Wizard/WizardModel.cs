using System.Collections.Generic;

namespace Unity.TimeboxerApp.GUI.Wizard
{
    /// <summary>
    /// What the wizard's pages collect: the project's name and a list each of timeboxes, resources
    /// and tasks. The used items of a list are created or updated on Finish; committed items that
    /// fell out of use (the count was lowered) are deleted.
    /// </summary>
    public class WizardModel
    {
        private readonly bool _newProject;
        private string _projectName;
        private readonly WizardList _timeboxes = new WizardList("TimeboxNameMask");
        private readonly WizardList _resources = new WizardList("ResourceNameMask");
        private readonly WizardList _tasks = new WizardList("TaskNameMask");

        public WizardModel(bool newProject, string projectName)
        {
            _newProject = newProject;
            _projectName = projectName;
        }

        /// <summary>True when Finish makes a new project; false for the wizard view of the loaded one.</summary>
        public bool NewProject
        {
            get { return _newProject; }
        }

        public string ProjectName
        {
            get { return _projectName; }
            set { _projectName = value; }
        }

        public WizardList Timeboxes
        {
            get { return _timeboxes; }
        }

        public WizardList Resources
        {
            get { return _resources; }
        }

        public WizardList Tasks
        {
            get { return _tasks; }
        }

        public int NumTimeboxes
        {
            get { return _timeboxes.Length; }
        }

        public int NumResources
        {
            get { return _resources.Length; }
        }

        public int NumTasks
        {
            get { return _tasks.Length; }
        }

        public int NumUnusedCommittedTimeboxes
        {
            get { return _timeboxes.NumUnusedCommittedItems; }
        }

        public int NumUnusedCommittedResources
        {
            get { return _resources.NumUnusedCommittedItems; }
        }

        public int NumUnusedCommittedTasks
        {
            get { return _tasks.NumUnusedCommittedItems; }
        }

        public IEnumerator<WizardListItem> EnumerateTimeboxes()
        {
            return _timeboxes.GetEnumerator();
        }

        public IEnumerator<WizardListItem> EnumerateResources()
        {
            return _resources.GetEnumerator();
        }

        public IEnumerator<WizardListItem> EnumerateTasks()
        {
            return _tasks.GetEnumerator();
        }

        public IEnumerator<WizardListItem> EnumerateDeletedTimeboxes()
        {
            return _timeboxes.EnumerateUnused();
        }

        public IEnumerator<WizardListItem> EnumerateDeletedResources()
        {
            return _resources.EnumerateUnused();
        }

        public IEnumerator<WizardListItem> EnumerateDeletedTasks()
        {
            return _tasks.EnumerateUnused();
        }
    }
}
