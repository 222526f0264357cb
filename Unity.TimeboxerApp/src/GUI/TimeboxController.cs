using System.Windows.Forms;
using Unity.MVC;
using Unity.TimeboxerApp.GUI.Dialog;
using Unity.TimeboxerCore;
using Unity.TimeboxerCore.DTO;
using Unity.TimeboxerCore.Exceptions;

namespace Unity.TimeboxerApp.GUI
{
    /// <summary>
    /// Controller of one timebox's window: opens it, writes its edits and takes it through its
    /// workflow. Its task members are in TimeboxController.Tasks.cs.
    /// </summary>
    public partial class TimeboxController : AbstractController
    {
        private MDIMain _mdiForm;
        private int _timeboxId;

        public TimeboxController(MDIMain mdiForm, int timeboxId)
        {
            SetModel(mdiForm.Model);
            _mdiForm = mdiForm;
            _timeboxId = timeboxId;
        }

        private TimeboxerModel Model
        {
            get { return (TimeboxerModel)GetModel(); }
        }

        public TimeboxDTO Timebox
        {
            get { return Model.GetTimeboxFacade().GetTimebox(_timeboxId); }
        }

        /// <summary>
        /// Opens the timebox in a window of the main form: the project, a composite or a leaf view.
        /// </summary>
        public override void ShowView()
        {
            TimeboxView view;
            if (_timeboxId == 0)
                view = new ProjectView(Model, this, _mdiForm, _mdiForm.DisplayState);
            else if (Timebox is CompositeTimeboxDTO)
                view = new CompositeTimeboxView(Model, this, _mdiForm, _mdiForm.DisplayState, _timeboxId);
            else
                view = new LeafTimeboxView(Model, this, _mdiForm, _mdiForm.DisplayState, _timeboxId);
            SetView(view);
            FormTimebox form = new FormTimebox(view, _timeboxId, _mdiForm.DisplayState);
            form.MdiParent = _mdiForm;
            form.Show();
        }

        /// <summary>
        /// Writes the timebox back; a DateSenseCheckException is left to the view.
        /// </summary>
        public void UpdateTimebox(TimeboxDTO timebox)
        {
            Model.GetTimeboxFacade().UpdateTimebox(timebox);
        }

        /// <summary>
        /// Moves the timebox to another status. Closing and reopening ask for a comment, which is
        /// added to the notes once the status has changed; cancelled or refused, the views are
        /// told so they show the status as it is.
        /// </summary>
        public void SetStatus(TimeboxStatus status)
        {
            TimeboxDTO timebox = Timebox;
            if (timebox.Status == status)
                return;
            bool changed = false;
            try
            {
                if (status == TimeboxStatus.CLOSED || timebox.Status == TimeboxStatus.CLOSED)
                {
                    using (CloseReopenTimeboxDialog dialog = new CloseReopenTimeboxDialog(timebox, _mdiForm.DisplayState, status))
                    {
                        if (dialog.ShowDialog(_mdiForm) != DialogResult.OK)
                            return;
                    }
                    Model.GetTimeboxFacade().ChangeTimeboxState(_timeboxId, status);
                    Model.GetTimeboxFacade().UpdateTimebox(timebox);
                }
                else
                {
                    Model.GetTimeboxFacade().ChangeTimeboxState(_timeboxId, status);
                }
                changed = Timebox.Status == status;
            }
            finally
            {
                if (!changed)
                    Model.NotifyChanged(ModelChangeType.UPDATE);
            }
        }

        /// <summary>
        /// Gives the leaf view a tab per resource committed to the timebox.
        /// </summary>
        public void ResetView(LeafTimeboxView view)
        {
            view.SetTimeboxTaskViews(Model.GetResourceFacade().GetResourceCommitments(Timebox));
        }
    }
}
