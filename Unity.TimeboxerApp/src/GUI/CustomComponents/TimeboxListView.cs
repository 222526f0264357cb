/*
 * Shows a timebox's child timeboxes as list items and lets the user select, open and drag them,
 * and drop timeboxes or tasks onto them. LoadTimeboxes builds one item per DTO, picks its image
 * from leaf or composite kind, status and alert status, and keeps the DTO in the item's Tag, which
 * every mouse and drag handler reads back. MouseDown, MouseMove and MouseUp share _dragging and
 * _draggingStart to turn a press-and-move into a drag of the item under the cursor. Initialise
 * must run before any mouse or drag event, since the handlers call _controller and fall back to
 * _timeboxId.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using System.ComponentModel;
using Unity.WidgitLibrary;
using Unity.TimeboxerCore;
using Unity.TimeboxerCore.DTO;

namespace Unity.TimeboxerApp.GUI.CustomComponents
{
    public class TimeboxListView : ListViewBase
    {
        private System.ComponentModel.IContainer components;
        private TimeboxerModel _tbModel;
        private IDisplayState _displayState;
        private TimeboxHierarchyController _controller;
        /// <summary>
        /// Timebox selected when a press lands on empty space, and the default new parent for
        /// timeboxes dropped on empty space.
        /// </summary>
        private int _timeboxId;
        /// <summary>
        /// Set on press and cleared on release or once a drag starts, so MouseMove only starts a
        /// drag while the button is held.
        /// </summary>
        private bool _dragging;
        private Point _draggingStart;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Designer generated code


        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AllowDrop = true;
            this.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.TimeboxListView_MouseDoubleClick);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.TimeboxListView_MouseUp);
            this.DragDrop += new System.Windows.Forms.DragEventHandler(this.TimeboxListView_DragDrop);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.TimeboxListView_MouseMove);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.TimeboxListView_MouseDown);
            this.DragOver += new System.Windows.Forms.DragEventHandler(this.TimeboxListView_DragOver);
            this.ResumeLayout(false);
		}
		#endregion
		public TimeboxListView()
        {
            InitializeComponent();
            _dragging = false;
        }

        /// <summary>
        /// Registers the control with the designer container so that disposing the container also
        /// disposes this list.
        /// </summary>
        public TimeboxListView(IContainer container)
        {
            container.Add(this);
            InitializeComponent();
            _dragging = false;
        }

        /// <summary>
        /// Also attaches the shared image lists from the ImageManager singleton, which the image
        /// keys chosen in LoadTimeboxes refer to.
        /// </summary>
        public void Initialise(TimeboxerModel model, TimeboxHierarchyController controller, IDisplayState displayState, int timeboxId)
        {
            _tbModel = model;
            _displayState = displayState;
            _controller = controller;
            _timeboxId = timeboxId;
            this.LargeImageList = ImageManager.GetInstance().LargeImages;
            this.SmallImageList = ImageManager.GetInstance().SmallImages;
        }

        /// <summary>
        /// Rebuilds the items from scratch each call, so an empty list leaves the view empty.
        /// </summary>
        public void LoadTimeboxes(IList<TimeboxDTO> timeboxes)
        {
            this.Items.Clear();

            foreach (TimeboxDTO t in timeboxes)
            {
                string key = "";

                // True when t's runtime type is LeafTimeboxDTO or one of its base types; any other
                // type gets a composite image that varies only by alert status.
                if (t.GetType().IsAssignableFrom(typeof(LeafTimeboxDTO)))
                {
                    switch (t.Status)
                    {
                        case TimeboxStatus.SETUP:
                            if (t.AlertStatus == AlertStatus.NORMAL) key = ImageManager.ImageKeys.SetupTimebox3d.ToString();
                            else key = ImageManager.ImageKeys.SetupTimeboxAlert3d.ToString();
                            break;
                        case TimeboxStatus.LIVE:
                            if (t.AlertStatus == AlertStatus.NORMAL) key = ImageManager.ImageKeys.LiveTimebox3d.ToString();
                            else key = ImageManager.ImageKeys.LiveTimeboxAlert3d.ToString();
                            break;
                        case TimeboxStatus.CLOSED:
                            if (t.AlertStatus == AlertStatus.NORMAL) key = ImageManager.ImageKeys.ClosedTimebox3d.ToString();
                            else key = ImageManager.ImageKeys.ClosedTimeboxAlert3d.ToString();
                            break;
                        // A status other than SETUP, LIVE or CLOSED gets the plain image whatever
                        // its alert status.
                        default:
                            key = ImageManager.ImageKeys.Timebox3d.ToString();
                            break;
                    }
                }
                else
                {
                    if (t.AlertStatus == AlertStatus.NORMAL) key = ImageManager.ImageKeys.CompositeTimebox3d.ToString();
                    else key = ImageManager.ImageKeys.CompositeTimeboxAlert3d.ToString();
                }
                
                ListViewItem item = new ListViewItem(t.Title, key);
                // Subitems follow the title in this order: objective, then the status name.
                item.SubItems.Add(t.Objective);
                item.SubItems.Add(t.Status.ToString());
                // Handlers cast Tag back to TimeboxDTO, so each item must carry its DTO here.
                item.Tag = t;
                this.Items.Add(item);
            }
        }

        private void TimeboxListView_MouseDown(object sender, MouseEventArgs e)
        {
            _dragging = true;
            _draggingStart = e.Location;
            // The hit test uses the current cursor position in client coordinates rather than
            // e.Location.
            Point p = this.PointToClient(Cursor.Position);
            ListViewItem item = this.GetItemAt(p.X, p.Y);

            if (item != null && item.Tag!=null)
            {
                _controller.SelectTimebox(((TimeboxDTO)item.Tag).Id);
            }
            else
            {
                _controller.SelectTimebox(_timeboxId);
            }   
        }

        private void TimeboxListView_MouseUp(object sender, MouseEventArgs e)
        {
            _dragging = false;

        }

        private void TimeboxListView_MouseMove(object sender, MouseEventArgs e)
        {
            if (_dragging)
            {
                // A drag starts only once the pointer has moved past the system drag size on
                // either axis; if DragSize were 4 by 4, a 5-pixel move right would start it and a
                // 4-pixel move would not.
                if ((SystemInformation.DragSize.Height < Math.Abs(e.Location.Y - _draggingStart.Y)) 
                    || (SystemInformation.DragSize.Width < Math.Abs(e.Location.X - _draggingStart.X)))
                {
                    // Cleared before the drag, so one press starts at most one drag: DoDragDrop returns
                    // only when the drag ends, and under Mono a move reaches this list before its drop.
                    _dragging = false;
                    Point p = this.PointToClient(Cursor.Position);
                    ListViewItem item = this.GetItemAt(p.X, p.Y);

                    if (item != null)
                    {
                        // Passing the DTO itself makes its runtime type the data format, which is
                        // why DragDrop and DragOver test for LeafTimeboxDTO and
                        // CompositeTimeboxDTO.
                        this.DoDragDrop((TimeboxDTO)item.Tag, DragDropEffects.All);
                    }
                }
            }          
        }

        private void TimeboxListView_DragDrop(object sender, DragEventArgs e)
        {
            TimeboxDTO sourceTimebox = null;
            List<TaskDTO> sourceTasks = new List<TaskDTO>();
            TimeboxDTO destinationTimebox = null;
            int newParentId = _timeboxId;

            // If both timebox formats are present, the composite one read next replaces this
            // value; a single task and a task list are both collected.
            if (e.Data.GetDataPresent(typeof(LeafTimeboxDTO)))
            {
                sourceTimebox = (TimeboxDTO)e.Data.GetData(typeof(LeafTimeboxDTO));               
            }
            if (e.Data.GetDataPresent(typeof(CompositeTimeboxDTO)))
            {
                sourceTimebox = (TimeboxDTO)e.Data.GetData(typeof(CompositeTimeboxDTO));           
            }
            if (e.Data.GetDataPresent(typeof(TaskDTO)))
            {
                sourceTasks.Add((TaskDTO)e.Data.GetData(typeof(TaskDTO)));               
            }
            if (e.Data.GetDataPresent(typeof(List<TaskDTO>)))
            {
                sourceTasks.AddRange((List<TaskDTO>)e.Data.GetData(typeof(List<TaskDTO>)));
            }

            // Drag coordinates are in screen space and must be converted before hit testing.
            Point clientPoint = this.PointToClient(new Point(e.X, e.Y));
            ListViewItem item = this.GetItemAt(clientPoint.X, clientPoint.Y);

            if (item != null && item.Tag != null)
            {
                destinationTimebox = (TimeboxDTO)item.Tag;
            }

            if (sourceTimebox != null)
            {
                // Dropping a timebox on itself or on empty space leaves _timeboxId as the new
                // parent.
                if ((destinationTimebox!=null) && (destinationTimebox.Id!=sourceTimebox.Id))
                {
                    //When a timebox is dropped ontop a timebox, move source into destinations timebox, NOT into the timebox that the treeview has selected
                    newParentId = destinationTimebox.Id;
                }
                // No update is sent when the parent is unchanged, such as when a child of this
                // timebox is dropped on empty space in the same list.
                if (sourceTimebox.ParentId != newParentId)
                { 
                    sourceTimebox.ParentId = newParentId;
                    _controller.UpdateTimebox(sourceTimebox);
                    //Ensure source timebox visible
                    ListViewScrollDelegate sd = new ListViewScrollDelegate();                  
                    sd.ScrollToShowItem(this, sourceTimebox);
                }
            }

            if (sourceTasks.Count > 0)
            {
                // Tasks dropped on empty space are ignored, as they need a timebox item to land
                // on.
                if (destinationTimebox != null)
                {
                    //Move the tasks to the destination timebox
                    TimeboxController ctrl = new TimeboxController(_controller.MdiForm, destinationTimebox.Id);
                    ctrl.UpdateTasks(sourceTasks);
                    //Ensure timeboxes visible
                    ListViewScrollDelegate sd = new ListViewScrollDelegate();
                    sd.ScrollToShowItem(this, destinationTimebox);
                    
                }
            }
        }

        private void TimeboxListView_DragOver(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(typeof(CompositeTimeboxDTO))
                || e.Data.GetDataPresent(typeof(LeafTimeboxDTO))
                || e.Data.GetDataPresent(typeof(TaskDTO))
                ||e.Data.GetDataPresent(typeof(List<TaskDTO>)))
            {
                // Accepts exactly the formats DragDrop reads; everything else shows no drop
                // effect.
                e.Effect = DragDropEffects.Move | DragDropEffects.Scroll;
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }
        }

        private void TimeboxListView_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            System.Drawing.Point p = this.PointToClient(Cursor.Position);
            ListViewItem item = this.GetItemAt(p.X, p.Y);

            if (item != null && item.Tag != null)
            {
                // Only a double-click on an item with a DTO opens it; empty space does nothing.
                _controller.OpenTimebox(((TimeboxDTO)item.Tag).Id);
            }
        }
    }
}
