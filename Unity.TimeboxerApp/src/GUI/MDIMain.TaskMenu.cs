using Unity.TimeboxerApp.GUI.Menu;

namespace Unity.TimeboxerApp.GUI
{
    // The task menu the task lists share.
    public partial class MDIMain
    {
        private TaskMenu _taskMenu;

        public TaskMenu TaskMenu
        {
            get
            {
                // The menu is created on first access and then reused, so every task list shares
                // one instance.
                if (_taskMenu == null)
                {
                    _taskMenu = new TaskMenu();
                    _taskMenu.Initialise(this, _displayState, false);
                }
                return _taskMenu;
            }
        }
    }
}
