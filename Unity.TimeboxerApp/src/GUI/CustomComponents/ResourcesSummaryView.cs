using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Unity.TimeboxerApp.GUI.Menu;
using Unity.TimeboxerCore;
using Unity.TimeboxerCore.DTO;
using Unity.WidgitLibrary;

namespace Unity.TimeboxerApp.GUI.CustomComponents
{
    /// <summary>
    /// This class represents the a view which shows the resources for a timebox in a tabular
    /// form.
    /// </summary>
    public class ResourcesSummaryView : ListViewBase
    {
        private bool _resourcesLoading;

        private IDictionary<string, string> _displayColumns;
        private TimeboxerModel _model;
        private IDisplayState _displayState;
        private TimeboxResourceController _rController;
        private int _timeboxId;
        private bool _dragging;
        private System.Drawing.Point _draggingStart;
        private ResourceMenu cxmResources;
        private System.ComponentModel.IContainer components;


        public ResourcesSummaryView()
        {
            InitializeComponent();
        }
        public ResourcesSummaryView(System.ComponentModel.IContainer container)
        {
            // Required for Windows.Forms Class Composition Designer support
            container.Add(this);

            InitializeComponent();
        }

        /// <summary>
        /// Initialise method which must be called after the default constructor
        /// </summary>
        public void Initialise(TimeboxerModel model, TimeboxResourceController controller, IDisplayState displayState, MDIMain mdiMain, int timeboxId)
        {
            // This id fixes which timebox the menu, drops and commitment lookups refer to.
            _timeboxId = timeboxId;
            _resourcesLoading = true;
            _model = model;
            _displayState = displayState;
            _rController = controller;
            cxmResources.Initialise(mdiMain, (TimeboxerDisplayState)_displayState);

            SmallImageList = ImageManager.GetInstance().SmallImages;
            LargeImageList = ImageManager.GetInstance().MediumImages;
        }

        /// <summary>
        /// Load resource summary method - this loads a particular resource into the resource
        /// summary list.
        /// </summary>
        /// <param name="resources"> the resource set to be loaded</param>
       
        public void LoadResources(IList<ResourceDTO> resources)
        {
            // Each load replaces the whole list.
            Items.Clear();
            foreach (ResourceDTO resource in resources)
            {
                ListViewItem lvi =
                    new ListViewItem(resource.FullName, ImageManager.ImageKeys.Resource.ToString());
                // The DTO kept in Tag is the drag payload and what the menu and double-click
                // handlers read.
                lvi.Tag = resource;
                Items.Add(lvi);
            }
        }

        /// <summary>
        /// This is a reaction to opening the menu/context menu. Means that we know the buttons have
        /// been pressed and we can find out which item was right clicked to invoke the context menu
        /// </summary>
        /// <param name="sender"> ignored </param>
        /// <param name="e"> simple param </param>
        void cxmResources_Opening(object sender, CancelEventArgs e)
        {
            ResourceDTO resource = null;
            // Convert the screen position to client coordinates. Resource stays null when the menu
            // opens over empty space.
            System.Drawing.Point point = PointToClient(Cursor.Position);
            ListViewItem item = GetItemAt(point.X, point.Y);
            if (item != null)
            {
                resource = (ResourceDTO)item.Tag;
            }
            cxmResources.Resource = resource;
            // The timebox is fetched again on every opening from the stored id.
            cxmResources.Timebox = _model.GetTimeboxFacade().GetTimebox(_timeboxId);
        }

        /// <summary>
        /// This event handler deals with double clicking on a resource. Causes a resource properties
        /// dialog to be displayed.
        /// </summary>
        /// <param name="sender">Ignored.</param>
        /// <param name="e">Event Args that hold the clicked object.</param>   
        private void ResourcesSummaryView_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            Point point = PointToClient(Cursor.Position);
            ListViewItem item = GetItemAt(point.X, point.Y);
            if (item != null && item.Tag != null)
            {
                _rController.UpdateResourceUsingDialog(((ResourceDTO)item.Tag).Id);
            }
        }

        /// <summary>
        /// Start of initiating a drag drop.
        /// </summary>
        /// <param name="sender">Ignored.</param>
        /// <param name="e">Event Args that hold whatever mouseclick object.</param>   
        private void ResourcesSummaryView_MouseDown(object sender, MouseEventArgs e)
        {
            // Any button arms a drag. The start point is in client coordinates, as is e.Location
            // in MouseMove.
            _dragging = true;
            _draggingStart = e.Location;
            Point point = PointToClient(Cursor.Position);
            ListViewItem item = GetItemAt(point.X, point.Y);
            if (item != null)
            {
                // Pressing on a resource records its commitment in this timebox or below it in the
                // display state, or 0 when it has none (the two-id lookup would create one here).
                ResourceCommitmentDTO newCommitment = null;
                foreach (ResourceCommitmentDTO rc in _model.GetResourceFacade().GetResourceCommitments(_model.GetTimeboxFacade().GetTimebox(_timeboxId)))
                    if (newCommitment == null && rc.ResourceId == ((ResourceDTO)item.Tag).Id) newCommitment = rc;
                ((TimeboxerDisplayState)_displayState).SelectedResourceCommitmentId = newCommitment == null ? 0 : newCommitment.Id;
            }
        }
        /// <summary>
        /// Regardless of whether a drag operation was in action on a mouse up, set the state to
        /// indicate that the drag is no longer happening.
        /// </summary>
        /// <param name="sender">Ignored.</param>
        /// <param name="e">Ignored.</param>   
        private void ResourcesSummaryView_MouseUp(object sender, MouseEventArgs e)
        {
            // Disarm even if no drag began, so plain moves after release never start one.
            _dragging = false;
        }

        /// <summary>
        /// To ensure that if the mouse has been moved significantly since we started the drag, we can
        /// then do the drag and drop by grabbing the screen position and setting the icon positions too
        /// and actually doing the drag and drop.
        /// </summary>
        /// <param name="sender">Ignored.</param>
        /// <param name="e">Event Args that hold the mouse location.</param>   
        private void ResourcesSummaryView_MouseMove(object sender, MouseEventArgs e)
        {
            if (_dragging)
            {
                // if we don't do this check, why would just mouse movement cause a drag/drop?
                // I don't get it...
                Size rectToCheck = SystemInformation.DragSize;
                // A drag starts only once the pointer moves strictly beyond the system drag size
                // from the press point on either axis. With a 4 by 4 size, a 5 pixel move starts
                // it and a 4 pixel move does not.
                if (rectToCheck.Height < Math.Abs(e.Location.Y - _draggingStart.Y) ||
                    SystemInformation.DragSize.Width < Math.Abs(e.Location.X - _draggingStart.X))
                {
                    // The item is taken at the current cursor position, not at _draggingStart.
                    Point point = PointToClient(Cursor.Position);
                    ListViewItem item = GetItemAt(point.X, point.Y);
                    if (item != null)
                    {
                        // The payload is the Tag, a ResourceDTO, the only type DragOver and
                        // DragDrop accept.
                        DoDragDrop(item.Tag, DragDropEffects.All);
                    }
                    // Disarmed whether or not an item was found, so one press starts at most one
                    // drag.
                    _dragging = false;
                }




            }
        }

        /// <summary>
        /// Drop event when something is dropped on this particular control. Up until now it has to be a resource that is supplied to this method.
        /// </summary>
        /// <param name="sender">Ignored.</param>
        /// <param name="e">Object data, in our case a Resource.</param>   
        private void ResourcesSummaryView_DragDrop(object sender, DragEventArgs e)
        {
            ResourceDTO resource = null;
            if (e.Data.GetDataPresent(typeof(ResourceDTO)))
            {
                resource = (ResourceDTO)e.Data.GetData(typeof(ResourceDTO));
            }

            if (resource != null)
            {
                // Dropping a resource commits it to the timebox this view was initialised with.
                _rController.AddNewResourceCommitment(resource.Id, _timeboxId);
                ListViewScrollDelegate scrollHelper = new ListViewScrollDelegate();
                scrollHelper.ScrollToShowItem(this, resource);
            }
        }
        /// <summary>
        /// Basically handles a dragover - if we are giving it something to drop, and it's a resource then just accept it.
        /// </summary>
        /// <param name="sender">Ignored.</param>
        /// <param name="e">Object data, in our case a Resource.</param>   
        private void ResourcesSummaryView_DragOver(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(typeof(ResourceDTO)))
            {
                // Only a ResourceDTO payload is accepted. Anything else is refused.
                e.Effect = DragDropEffects.Move | DragDropEffects.Scroll;
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.cxmResources = new ResourceMenu(this.components);
            this.SuspendLayout();
            // 
            // cxmResources
            // 
            this.cxmResources.Name = "cxmResources";
            this.cxmResources.Size = new System.Drawing.Size(145, 70);
            this.cxmResources.Opening += new System.ComponentModel.CancelEventHandler(this.cxmResources_Opening);
            // 
            // ResourcesSummaryView
            // 
            this.AllowDrop = true;
            this.ContextMenuStrip = this.cxmResources;
            this.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.ResourcesSummaryView_MouseDoubleClick);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.ResourcesSummaryView_MouseUp);
            this.DragDrop += new System.Windows.Forms.DragEventHandler(this.ResourcesSummaryView_DragDrop);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.ResourcesSummaryView_MouseMove);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ResourcesSummaryView_MouseDown);
            this.DragOver += new System.Windows.Forms.DragEventHandler(this.ResourcesSummaryView_DragOver);
            this.ResumeLayout(false);
        }
	}
}
