using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Unity.MVC;
using Unity.TimeboxerApp.GUI.Menu;
using Unity.TimeboxerApp.Properties;
using Unity.TimeboxerCore;
using Unity.TimeboxerCore.DTO;

namespace Unity.TimeboxerApp.GUI
{
    /// <summary>
    /// The docked "Timeboxes" tree: the project and its timeboxes, and in the verbose style each
    /// leaf's tasks and resources too. A click selects a timebox, a double-click opens it, and the
    /// timebox menu adds, deletes and sets up timeboxes.
    /// </summary>
    public class TimeboxHierarchyView : CtrlViewBase, IDisplayStateObserver
    {
        /// <summary>
        /// Folder nodes carry these strings as their Tag. Key and the double-click handler tell
        /// folders apart by them.
        /// </summary>
        private const string TasksFolder = "Tasks";
        private const string ResourcesFolder = "Resources";

        private TreeView tvwTimeboxes;
        private TimeboxMenu _menu;
        private TimeboxerDisplayState _displayState;
        private TimeboxHierarchyController _controller;
        /// <summary>Keys of the nodes the user collapsed; all others are shown expanded.</summary>
        private HashSet<string> _collapsed = new HashSet<string>();

        public TimeboxHierarchyView(TimeboxerModel model, TimeboxHierarchyController controller, TimeboxerDisplayState displayState)
        {
            _controller = controller;
            _displayState = displayState;
            tvwTimeboxes = new TreeView();
            tvwTimeboxes.Name = "tvwTimeboxes";
            tvwTimeboxes.Dock = DockStyle.Fill;
            // Keeps the selected node highlighted while the tree does not have focus.
            tvwTimeboxes.HideSelection = false;
            tvwTimeboxes.ImageList = ImageManager.GetInstance().SmallImages;
            _menu = new TimeboxMenu();
            _menu.Initialise(controller, displayState);
            _menu.Opening += new CancelEventHandler(Menu_Opening);
            tvwTimeboxes.ContextMenuStrip = _menu;
            // Under Mono the menu opens before NodeMouseClick, so a right-click selects its node on the way down.
            tvwTimeboxes.MouseDown += delegate(object s, MouseEventArgs e) { if (e.Button == MouseButtons.Right && tvwTimeboxes.GetNodeAt(e.Location) != null) tvwTimeboxes.SelectedNode = tvwTimeboxes.GetNodeAt(e.Location); };
            tvwTimeboxes.NodeMouseClick += new TreeNodeMouseClickEventHandler(Tree_NodeMouseClick);
            tvwTimeboxes.NodeMouseDoubleClick += new TreeNodeMouseClickEventHandler(Tree_NodeMouseDoubleClick);
            // Collapsed nodes are remembered by key rather than by node, so LoadTree can restore
            // them after it rebuilds every node.
            tvwTimeboxes.AfterCollapse += delegate(object s, TreeViewEventArgs e) { _collapsed.Add(Key(e.Node)); };
            tvwTimeboxes.AfterExpand += delegate(object s, TreeViewEventArgs e) { _collapsed.Remove(Key(e.Node)); };
            Controls.Add(tvwTimeboxes);

            SetModel(model);
            SetController(controller);
            // Every model change rebuilds the tree through ModelChanged.
            model.RegisterListener(this);
            _displayState.Attach(this);
            // Unhooked again in Dispose.
            Settings.Default.PropertyChanged += new PropertyChangedEventHandler(Settings_PropertyChanged);
            LoadTree();
        }

        public TreeView Tree
        {
            get { return tvwTimeboxes; }
        }

        #region Loading

        private void LoadTree()
        {
            TimeboxerModel model = GetTimeboxerModel();
            // Redrawing is held off while every node is cleared and rebuilt.
            tvwTimeboxes.BeginUpdate();
            tvwTimeboxes.Nodes.Clear();
            // Id 0 is the project, which is always the single root.
            TreeNode root = NewNode(model.GetTimeboxFacade().GetTimebox(0));
            tvwTimeboxes.Nodes.Add(root);
            AddTimeboxes(root, 0);
            // Expansion can only be applied once the whole tree is built, because every node
            // starts out collapsed.
            ExpandNodes(tvwTimeboxes.Nodes);
            tvwTimeboxes.EndUpdate();
            // Clearing the nodes dropped the selection, so it is restored from the display state.
            SelectTimeboxNode(_displayState.SelectedTimeboxId);
        }

        private void AddTimeboxes(TreeNode parent, int parentId)
        {
            foreach (TimeboxDTO timebox in GetTimeboxerModel().GetTimeboxFacade().GetTimeboxes(parentId))
            {
                TreeNode node = NewNode(timebox);
                parent.Nodes.Add(node);
                if (timebox is CompositeTimeboxDTO)
                    AddTimeboxes(node, timebox.Id);
                else if (Settings.Default.HierarchyStyle == TimeboxHierarchyStyle.VERBOSE)
                    AddTasksAndResources(node, timebox.Id);
            }
        }

        private void AddTasksAndResources(TreeNode timeboxNode, int timeboxId)
        {
            TimeboxerModel model = GetTimeboxerModel();
            TreeNode tasks = NewNode(TasksFolder, TasksFolder, ImageManager.ImageKeys.ClosedFolder);
            timeboxNode.Nodes.Add(tasks);
            foreach (TaskDTO task in model.GetTaskFacade().GetTasks(timeboxId))
                tasks.Nodes.Add(NewNode(task.Name, task,
                    task.TaskType == TaskType.REQUIREMENT ? ImageManager.ImageKeys.Requirement : ImageManager.ImageKeys.Task));
            TreeNode resources = NewNode(ResourcesFolder, ResourcesFolder, ImageManager.ImageKeys.ClosedFolder);
            timeboxNode.Nodes.Add(resources);
            foreach (ResourceDTO resource in model.GetResourceFacade().GetResources(timeboxId))
                resources.Nodes.Add(NewNode(resource.FullName, resource, ImageManager.ImageKeys.Resource));
        }

        private static TreeNode NewNode(TimeboxDTO timebox)
        {
            // Timebox3d covers the project and any status not listed below.
            ImageManager.ImageKeys image = ImageManager.ImageKeys.Timebox3d;
            if (timebox is ProjectDTO)
                image = ImageManager.ImageKeys.Timebox3d;
            else if (timebox is CompositeTimeboxDTO)
                image = ImageManager.ImageKeys.CompositeTimebox3d;
            else if (timebox.Status == TimeboxStatus.SETUP)
                image = ImageManager.ImageKeys.SetupTimebox3d;
            else if (timebox.Status == TimeboxStatus.LIVE)
                image = ImageManager.ImageKeys.LiveTimebox3d;
            else if (timebox.Status == TimeboxStatus.CLOSED)
                image = ImageManager.ImageKeys.ClosedTimebox3d;
            // Only an untitled project is shown as "Project". Other untitled timeboxes show their
            // title as it is.
            return NewNode(String.IsNullOrEmpty(timebox.Title) && timebox is ProjectDTO ? "Project" : timebox.Title, timebox, image);
        }

        private static TreeNode NewNode(string text, object tag, ImageManager.ImageKeys image)
        {
            TreeNode node = new TreeNode(text);
            node.Tag = tag;
            node.ImageKey = node.SelectedImageKey = image.ToString();
            return node;
        }

        /// <summary>Identifies a node across reloads: its kind and id, or its folder and timebox.</summary>
        private static string Key(TreeNode node)
        {
            // Keyed by runtime type name as well as id, so a task and a timebox with the same id
            // never share a key. Example: a TaskDTO with id 12 keys as "TaskDTO12", and a Tasks
            // folder keys as "Tasks" followed by its timebox's key.
            if (node.Tag is AbstractDTO)
                return node.Tag.GetType().Name + ((AbstractDTO)node.Tag).Id;
            return node.Tag + Key(node.Parent);
        }

        private void ExpandNodes(TreeNodeCollection nodes)
        {
            foreach (TreeNode node in nodes)
            {
                ExpandNodes(node.Nodes);
                if (!_collapsed.Contains(Key(node)))
                    node.Expand();
            }
        }

        private void SelectTimeboxNode(int timeboxId)
        {
            // When no node carries the id, the current selection is left as it is.
            TreeNode node = FindTimeboxNode(tvwTimeboxes.Nodes, timeboxId);
            if (node != null)
                tvwTimeboxes.SelectedNode = node;
        }

        private static TreeNode FindTimeboxNode(TreeNodeCollection nodes, int timeboxId)
        {
            foreach (TreeNode node in nodes)
            {
                // Depth-first search. Only TimeboxDTO tags match, so a task or resource with the
                // same id is never returned.
                if (node.Tag is TimeboxDTO && ((TimeboxDTO)node.Tag).Id == timeboxId)
                    return node;
                TreeNode found = FindTimeboxNode(node.Nodes, timeboxId);
                if (found != null)
                    return found;
            }
            return null;
        }

        #endregion

        #region Handlers

        private void Tree_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // Any click selects the node, right-clicks included. Only timebox nodes are passed on
            // to the controller.
            tvwTimeboxes.SelectedNode = e.Node;
            if (e.Node.Tag is TimeboxDTO)
                _controller.SelectTimebox(((TimeboxDTO)e.Node.Tag).Id);
        }

        private void Tree_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            try
            {
                // A resource node sits under the Resources folder of a leaf timebox, so
                // Parent.Parent is that timebox. A folder node has the timebox as its Parent.
                if (e.Node.Tag is TimeboxDTO)
                    _controller.OpenTimebox(((TimeboxDTO)e.Node.Tag).Id);
                else if (e.Node.Tag is TaskDTO)
                    _controller.UpdateTaskUsingDialog(((TaskDTO)e.Node.Tag).Id);
                else if (e.Node.Tag is ResourceDTO)
                    _controller.OpenResourceCommitment(((TimeboxDTO)e.Node.Parent.Parent.Tag).Id, ((ResourceDTO)e.Node.Tag).Id);
                else if (TasksFolder.Equals(e.Node.Tag))
                    _controller.OpenTimeboxTaskView(((TimeboxDTO)e.Node.Parent.Tag).Id);
                else if (ResourcesFolder.Equals(e.Node.Tag))
                    _controller.OpenTimeboxResourceView(((TimeboxDTO)e.Node.Parent.Tag).Id);
            }
            catch (Exception ex)
            {
                // Shown by the error handler here: leaving the tree's mouse-up, it would keep Mono's click
                // count at two, and every later click would be a double-click.
                Application.OnThreadException(ex);
            }
        }

        /// <summary>The menu acts on the selected timebox node, or on none.</summary>
        private void Menu_Opening(object sender, CancelEventArgs e)
        {
            TreeNode node = tvwTimeboxes.SelectedNode;
            // Task, resource and folder nodes give the menu null, just as no selection does.
            _menu.Timebox = (node != null) ? node.Tag as TimeboxDTO : null;
        }

        private void Settings_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Any other setting leaves the tree as it is.
            if (e.PropertyName == "HierarchyStyle")
                LoadTree();
        }

        public override void ModelChanged(ModelChangeType changeType)
        {
            // Every kind of change rebuilds the whole tree.
            LoadTree();
        }

        public void UpdateDisplayState()
        {
            // Other display-state changes leave the selection as it is.
            if (_displayState.LastChangedEntity == TimeboxerDisplayState.ChangedEntity.SELECTED_TIMEBOX)
                SelectTimeboxNode(_displayState.SelectedTimeboxId);
            else if (_displayState.LastChangedEntity == TimeboxerDisplayState.ChangedEntity.DISPLAYED_TIMEBOX)
                SelectTimeboxNode(_displayState.DisplayedTimeboxId);
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The display state and Settings.Default outlive this view. Unhooking stops them
                // calling into a disposed tree.
                _displayState.Detach(this);
                Settings.Default.PropertyChanged -= new PropertyChangedEventHandler(Settings_PropertyChanged);
            }
            base.Dispose(disposing);
        }
    }
}
