/*
 * Controller between the timebox hierarchy view and the main MDI form. Edits go to the model's
 * timebox, task and resource facades, while opening and selecting write to the form's shared
 * DisplayState. The open methods first look for an MDI child FormTimebox with the same id, ask the
 * form to display the timebox if none exists, and only then update display state.
 */
using Unity.MVC;
using Unity.TimeboxerCore;
using Unity.TimeboxerCore.DTO;
using System.Windows.Forms;
using Unity.TimeboxerApp.GUI.Dialog;

namespace Unity.TimeboxerApp.GUI
{
    /// <summary>
    /// Controller for a hierarchical view of timeboxes.
    /// </summary>
    public class TimeboxHierarchyController : AbstractController
    {
        MDIMain _mdiForm;

        #region Constructors

        /// <summary>
        /// The model is taken from the form here, so it is already set when ShowView reads it back
        /// through GetModel.
        /// </summary>
        public TimeboxHierarchyController(MDIMain mdiForm) : base()
		{
            SetModel(mdiForm.Model);
            _mdiForm = mdiForm;
            
        }

        #endregion

        #region Properties

        public MDIMain MdiForm
        {
            get { return _mdiForm; }
        }

        #endregion

        #region AbstractController Members

        public override void ShowView()
        {
            // The view is registered with the layout manager under "Timeboxes" before SetView
            // records it as this controller's view.
            TimeboxHierarchyView _view = new TimeboxHierarchyView((TimeboxerModel)GetModel(), this, _mdiForm.DisplayState);
            _mdiForm.LayoutManager.AddView("Timeboxes", _view);
            SetView(_view);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Creates a new timebox.
        /// </summary>
        public TimeboxDTO CreateNewTimebox(TimeboxType type, int parentId)
        {
            TimeboxDTO newTimebox = null;
            try
            {
                // If the parent is not composite the facade throws, the exception is swallowed
                // below, and the caller gets null without anything being opened.
                newTimebox = ((TimeboxerModel)GetModel()).GetTimeboxFacade().CreateNewTimebox(type, parentId);

                //Open new timebox
                this.OpenTimebox(newTimebox.Id);
            }
            catch (Unity.TimeboxerCore.Exceptions.ParentTimeboxNotCompositeException)
            {
            }
            
            return newTimebox;

        }

        /// <summary>
        /// Deletes a timebox.
        /// </summary>
        public void DeleteTimebox(int timeboxId)
        {
            ((TimeboxerModel)GetModel()).GetTimeboxFacade().DeleteTimebox(timeboxId);
        }

        /// <summary>
        /// Opens the timebox window when absent and makes it the displayed timebox;
        /// DisplayedTimeboxId is only assigned when it differs from the current value.
        /// </summary>
        public void OpenTimebox(int timeboxId)
        {
            // Open timebox if required
            if (!IsTimeboxOpen(timeboxId))
            {
                _mdiForm.DisplayTimebox(timeboxId);
            }

            // Set current timebox in display state
            if (_mdiForm.DisplayState.DisplayedTimeboxId != timeboxId)
            {
                _mdiForm.DisplayState.DisplayedTimeboxId = timeboxId;
            }
        }

        /// <summary>
        /// Same steps as OpenTimebox, then SelectedTaskId is reset to 0 after the displayed timebox
        /// is set.
        /// </summary>
        public void OpenTimeboxTaskView(int timeboxId)
        {
            // Open timebox if required
            if (!IsTimeboxOpen(timeboxId))
            {
                _mdiForm.DisplayTimebox(timeboxId);
            }

            // Set current timebox in display state
            if (_mdiForm.DisplayState.DisplayedTimeboxId != timeboxId)
            {
                _mdiForm.DisplayState.DisplayedTimeboxId = timeboxId;
            }

            // Set the task view to be displayed
            _mdiForm.DisplayState.SelectedTaskId = 0;
        }

        /// <summary>
        /// Same steps as OpenTimebox, then SelectedResourceCommitmentId is reset to 0.
        /// </summary>
        public void OpenTimeboxResourceView(int timeboxId)
        {
            // Open timebox if required
            if (!IsTimeboxOpen(timeboxId))
            {
                _mdiForm.DisplayTimebox(timeboxId);
            }

            // Set current timebox in display state
            if (_mdiForm.DisplayState.DisplayedTimeboxId != timeboxId)
            {
                _mdiForm.DisplayState.DisplayedTimeboxId = timeboxId;
            }

            // Set the resource view to be displayed
            _mdiForm.DisplayState.SelectedResourceCommitmentId = 0;
        }

        /// <summary>
        /// Unlike the other open methods, this one leaves DisplayedTimeboxId unchanged and only
        /// selects the commitment found for the timebox and resource pair.
        /// </summary>
        internal void OpenResourceCommitment(int timeboxId, int resourceId)
        {
            ResourceCommitmentDTO resCommitment = ((TimeboxerModel)GetModel()).GetResourceFacade().GetResourceCommitment(timeboxId, resourceId);
            
            // Open timebox if required
            if (!IsTimeboxOpen(timeboxId))
            {
                _mdiForm.DisplayTimebox(timeboxId);
            }

            // When no commitment exists for the pair, the selection becomes 0.
            _mdiForm.DisplayState.SelectedResourceCommitmentId = (resCommitment == null) ?  0 :resCommitment.Id;
        }

        /// <summary>
        /// Only changes the selection; no window is opened.
        /// </summary>
        public void SelectTimebox(int timeboxId)
        {
            _mdiForm.DisplayState.SelectedTimeboxId = timeboxId;
        }

        public void UpdateTimebox(TimeboxDTO tbDto)
        {
            ((TimeboxerModel)GetModel()).GetTimeboxFacade().UpdateTimebox(tbDto);
        }

        private bool IsTimeboxOpen(int timeboxId)
        {
            bool anyOpenTimeboxes = false;
            // Linear scan of the open MDI children; IsAssignableFrom lets subclasses of
            // FormTimebox match, the first match ends the loop, and no children gives false.
            Form[] openForms = _mdiForm.MdiChildren;
            foreach (Form form in openForms)
            {
                if (typeof(FormTimebox).IsAssignableFrom(form.GetType()))
                {
                    FormTimebox timeboxView = (FormTimebox)form;
                    if (timeboxView.TimeboxId == timeboxId)
                    {
                        anyOpenTimeboxes = true;
                        break;
                    }
                }
            }

            return anyOpenTimeboxes;
        }

        public void UpdateTaskUsingDialog(int taskId)
        {
            // The parent timebox id is read from the task so the dialog gets both ids; the dialog
            // is modal and owned by the main form.
            int timeboxId = ((TimeboxerModel)GetModel()).GetTaskFacade().GetTask(taskId).ParentTimeboxId;
            SetTaskValuesDialog dialog = new SetTaskValuesDialog((TimeboxerModel)GetModel(), taskId, timeboxId);
            dialog.ShowDialog(_mdiForm);
        }

        #endregion

    }
}
