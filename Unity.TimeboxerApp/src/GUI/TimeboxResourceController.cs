using System.Windows.Forms;
using Unity.MVC;
using Unity.TimeboxerApp.GUI.Dialog;
using Unity.TimeboxerCore;
using Unity.TimeboxerCore.DTO;

namespace Unity.TimeboxerApp.GUI
{
    /// <summary>
    /// Controller of the resources and their commitments to timeboxes: the docked "Resources" view,
    /// the resource dialog and the commitment edits of the resource views and menus.
    /// </summary>
    public class TimeboxResourceController : AbstractController
    {
        private MDIMain _mdiForm;

        public TimeboxResourceController(MDIMain mdiForm)
        {
            SetModel(mdiForm.Model);
            _mdiForm = mdiForm;
        }

        private TimeboxerModel Model
        {
            get { return (TimeboxerModel)GetModel(); }
        }

        /// <summary>
        /// Docks the resource commitments of the selected timebox beside the main window's MDI area.
        /// </summary>
        public override void ShowView()
        {
            TimeboxResourceView view = new TimeboxResourceView(Model, this, _mdiForm.DisplayState, _mdiForm);
            _mdiForm.LayoutManager.AddView("Resources", view);
            SetView(view);
        }

        /// <summary>
        /// Creates a resource with the resource dialog and, unless the timebox is the project (id 0),
        /// commits it to the timebox.
        /// </summary>
        public void AddNewResource(int timeboxId)
        {
            using (SetResourceValuesDialog dialog = new SetResourceValuesDialog(Model, 0, _mdiForm.DisplayState))
            {
                if (dialog.ShowDialog(_mdiForm) == DialogResult.OK && timeboxId != 0)
                {
                    AddNewResourceCommitment(dialog.ResourceId, timeboxId);
                }
            }
        }

        public void AddNewResourceCommitment(int resourceId, int timeboxId)
        {
            Model.GetResourceFacade().CreateNewResourceCommitment(resourceId, timeboxId);
        }

        public void DeleteResourceCommitment(int resourceCommitmentId)
        {
            Model.GetResourceFacade().DeleteResourceCommitment(resourceCommitmentId);
        }

        public void UpdateResourceCommitment(ResourceCommitmentDTO resourceCommitment)
        {
            Model.GetResourceFacade().UpdateResourceCommitment(resourceCommitment);
        }

        /// <summary>
        /// Edits a resource's properties with the resource dialog.
        /// </summary>
        public void UpdateResourceUsingDialog(int resourceId)
        {
            using (SetResourceValuesDialog dialog = new SetResourceValuesDialog(Model, resourceId, _mdiForm.DisplayState))
            {
                dialog.ShowDialog(_mdiForm);
            }
        }
    }
}
