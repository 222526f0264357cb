using Unity.TimeboxerCore;

namespace Unity.TimeboxerApp.GUI
{
    /// <summary>
    /// Base of the program's views: the widgit library's view with the model and controller typed
    /// as the timebox model and a timebox controller.
    /// </summary>
    public class CtrlViewBase : Unity.WidgitLibrary.CtrlViewBase
    {
        public TimeboxerModel GetTimeboxerModel()
        {
            return (TimeboxerModel)GetModel();
        }

        public TimeboxController GetTimeboxController()
        {
            return (TimeboxController)GetController();
        }
    }
}
