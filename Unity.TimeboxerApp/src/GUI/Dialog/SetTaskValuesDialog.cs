using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Unity.TimeboxerApp.GUI.CustomComponents;
using Unity.TimeboxerApp.GUI.Dialog;
using Unity.TimeboxerCore;
using Unity.TimeboxerCore.DTO;
using Unity.MVC;
using UniError;
using Unity.WidgitLibrary;

using Action=System.Action;
using Convert=System.Convert;
using Unity.TimeboxerCore.Exceptions;

namespace Unity.TimeboxerApp.GUI.Dialog
{
    /// <summary>
    /// Dialog that edits one task or requirement of a timebox. It writes nothing until the form
    /// closes, and then only after OK or a Yes at the unsaved-changes prompt.
    /// </summary>
    public class SetTaskValuesDialog : FormBase
    {
        private TimeboxerModel _model;

        private bool _taskIsNew;
        private TimeboxStatus _tbStatus;
        private bool _taskChanged;
        private int _timeboxId;
        private int _taskId;
        private int _parentTaskId;
        private string _prevCurrentEst;
        private TaskType _type;

        private IList<ResourceCommitmentDTO> _allocatedRcs;

        public int TaskId
        {
            // Holds -1 for a new task until the save on close sets it to the id returned by
            // CreateNewTask.
            get { return _taskId; }
        }
        #region Constructors

        public SetTaskValuesDialog(TimeboxerModel model, int taskId, int timeboxId)
        {
            _model = model;
            _timeboxId = timeboxId;
            _taskId = taskId;
            _parentTaskId = -1;
            InitializeComponent();
            _allocatedRcs = new List<ResourceCommitmentDTO>();
            // Runs before this.Text is set to the task name, so that the name is never looked up
            // as a resource key.
            SetDefaultWidgitText(this);

            TaskDTO task = _model.GetTaskFacade().GetTask(taskId);
            _type = task.TaskType;
            this.Text = task.Name;
            
            // Order matters: LoadTextWidgits sets estimate editability from the timebox status,
            // and CheckEditPermissions runs after it so the lock on derived tasks wins.
            InitListViewColumns();
            LoadResourcesListView();
            LoadCustomTaskAttributesListView();
            LoadTextWidgits();
            CheckEditPermissions();
            this.Icon = (_type == TaskType.TASK ? Properties.Resources.task : Properties.Resources.requirement);
        }

        // Constructor for new tasks
        public SetTaskValuesDialog(TimeboxerModel model, int timeboxId, int parentTaskId, TaskType type)
        {
            _model = model;
            _timeboxId = timeboxId;
            _taskId = -1;
            _parentTaskId = parentTaskId;
            InitializeComponent();
            _allocatedRcs = new List<ResourceCommitmentDTO>();
            SetDefaultWidgitText(this);

            _type = type;
            _taskIsNew = true;
            // New tasks start as changed, so cancelling always asks whether to save.
            _taskChanged = true;
            this.Text = "<new>";

            InitListViewColumns();
            LoadResourcesListView();
            LoadCustomTaskAttributesListView();
            LoadTextWidgits();
            CheckEditPermissions();
            this.Icon = (_type == TaskType.TASK ? Properties.Resources.task : Properties.Resources.requirement);
        }

        /// <summary>
        /// Derived tasks keep their estimate and resource breakdown read-only. New tasks are
        /// skipped because there is no stored task to check.
        /// </summary>
        public void CheckEditPermissions()
        {
            // Prevent editing of derived tasks
            if (!_taskIsNew)
            {
                TaskDTO task = _model.GetTaskFacade().GetTask(_taskId);
                if (task.IsDerived == true)
                {
                    txtCurrentEstimate.IsEditable = false;
                    lvwResourceActuals.Enabled = false;
                    lvwResourceActuals.NoItemsText = "";
                }
            }
        }

        public void InitListViewColumns()
        {
            lvwResourceActuals.HeaderRenderer = new CustomListHeaderRenderer();
            lvwResourceActuals.ColumnModel.Columns.Clear();
            lvwResourceActuals.TableModel.Rows.Clear();

            XPTable.Models.Column c;
            c = new XPTable.Models.ImageColumn("", 20);
            c.Editable = false;
            lvwResourceActuals.ColumnModel.Columns.Add(c);
            c = new XPTable.Models.TextColumn(MessageLoader.GetControlLabel(this, "ResourceName"));
            c.Editable = false;
            c.Width = 150;
            lvwResourceActuals.ColumnModel.Columns.Add(c);
            c = new XPTable.Models.TextColumn(MessageLoader.GetControlLabel(this, "ResourceDaysAllocation"));
            c.Editable = true;
            c.Width = 100;
            lvwResourceActuals.ColumnModel.Columns.Add(c);

            lvwCustomTaskAttributes.HeaderRenderer = new CustomListHeaderRenderer();
            lvwCustomTaskAttributes.ColumnModel.Columns.Clear();
            lvwCustomTaskAttributes.TableModel.Rows.Clear();

            c = new XPTable.Models.ImageColumn("", 20);
            c.Editable = false;
            lvwCustomTaskAttributes.ColumnModel.Columns.Add(c);
            c = new XPTable.Models.TextColumn(MessageLoader.GetControlLabel(this, "CustomAttributeName"));
            c.Editable = false;
            c.Width = 150;
            lvwCustomTaskAttributes.ColumnModel.Columns.Add(c);
            c = new XPTable.Models.TextColumn(MessageLoader.GetControlLabel(this, "CustomAttributeValue"));
            c.Editable = true;
            c.Width = 100;
            lvwCustomTaskAttributes.ColumnModel.Columns.Add(c);

            this.Icon = (_type == TaskType.TASK ? Properties.Resources.task : Properties.Resources.requirement);
        }

        /// <summary>
        /// A new task is filled from a blank TaskDTO. With no timebox metrics, the status counts as
        /// SETUP, so a new task's estimate is always editable and is always saved as
        /// InitialEstimate.
        /// </summary>
        protected void LoadTextWidgits()
        {
            TaskDTO task = null;
            TimeboxMetricsDTO timeboxMetrics = null;
            if (!_taskIsNew)
            {
                task = _model.GetTaskFacade().GetTask(_taskId);
                timeboxMetrics = _model.GetTimeboxFacade().GetTimeboxMetrics(task.ParentTimeboxId);
            }
            else
                task = new TaskDTO();

            txtName.Text = task.Name;
            txtDescription.Text = task.Description;
            txtCurrentEstimate.Text = task.CurrentEstimate.ToString();
            // The combo shows the label stored under "MoSCoWText" plus the enum name. SaveTask
            // maps it back through "MoSCoWEnum" plus that label, so both resource key sets must
            // match.
            cmbMoSCoW.SelectedItem = MessageLoader.GetControlLabel(this, "MoSCoWText" + task.MoSCoW);
            chkClosed.Checked = task.Closed;
            txtCurrentEstimate.IsEditable = false;

            switch (task.DSDMStage)
            {
                case DsdmStage.INVESTIGATE:
                    lblActualStage.Text = "Investigate";
                    break;
                case DsdmStage.REFINE:
                    lblActualStage.Text = "Refine";
                    break;
                case DsdmStage.CONSOLIDATE:
                    lblActualStage.Text = "Consolidate";
                    break;
                default:
                    lblActualStage.Visible = false;
                    lblDSDMStage.Visible = false;
                    break;
            }

            if (timeboxMetrics != null)
                _tbStatus = timeboxMetrics.Status;
            else
                _tbStatus = TimeboxStatus.SETUP;
            // The estimate stays editable only while the timebox is in SETUP or the task is new.
            txtCurrentEstimate.IsEditable = (_tbStatus == TimeboxStatus.SETUP || _taskIsNew);
        }

        /// <summary>
        /// Syncs the rows with _allocatedRcs by commitment Id, then overwrites every row's
        /// allocation by spreading the current estimate. Any loaded or hand-edited per-resource
        /// value is replaced.
        /// </summary>
        public void ReloadResourceListView()
        {
            // First remove all nonexisting ResourceCommitments
            for (int i = lvwResourceActuals.TableModel.Rows.Count - 1; i >= 0; i--)
            {
                bool found = false;
                XPTable.Models.Row row1 = lvwResourceActuals.TableModel.Rows[i];
                foreach (ResourceCommitmentDTO rc in _allocatedRcs)
                {
                    if (rc.Id == ((ResourceCommitmentDTO)row1.Tag).Id)
                    {
                        found = true;
                        break;
                    }
                }
                if (!found)
                    lvwResourceActuals.TableModel.Rows.Remove(row1);
            }
            //Then add all new ones
            foreach (ResourceCommitmentDTO rc in _allocatedRcs)
            {
                bool found = false;
                foreach (XPTable.Models.Row row1 in lvwResourceActuals.TableModel.Rows)
                {
                    if (rc.Id == ((ResourceCommitmentDTO)row1.Tag).Id)
                    {
                        found = true;
                        break;
                    }
                }
                if (!found)
                {
                    //Add it...
                    XPTable.Models.Row row = new XPTable.Models.Row();
                    row.Editable = true;
                    row.Tag = rc;
                    row.ForeColor = CustomListHeaderRenderer.CellEditableColor;
                    XPTable.Models.Cell cell = new XPTable.Models.Cell("", ilListIcons.Images["resource"]);
                    row.Cells.Add(cell);
                    cell = new XPTable.Models.Cell(_model.GetResourceFacade().GetResource(rc.ResourceId).FullName);
                    cell.Editable = false;
                    cell.ForeColor = CustomListHeaderRenderer.CellNotEditableColor;
                    row.Cells.Add(cell);
                    cell = new XPTable.Models.Cell("");
                    cell.Editable = true;
                    row.Cells.Add(cell);
                    lvwResourceActuals.TableModel.Rows.Add(row);
                }
            }

            // - distribute allocated work across all assigned resources
            double currentEstimate;
            // If the text is not a number, is 9999 or more, or there are no rows, the values are
            // left as they are. A row added here then keeps its empty cell.
            if(Double.TryParse(txtCurrentEstimate.Text, out currentEstimate) 
                && currentEstimate < 9999d
                && lvwResourceActuals.TableModel.Rows.Count > 0)
            { 
            	foreach(XPTable.Models.Row row in lvwResourceActuals.TableModel.Rows)
            	   row.Cells[2].Text = "0";
            	
                // Hands out MinTaskDurationForEstimates per row in round-robin turns, and the last
                // row reached takes the remainder. With a minimum of 1 and an estimate of 2.5 over
                // two rows: 1 and 1, then 0.5 more to the first row, giving 1.5 and 1. An estimate
                // of 0 or less leaves every row at "0".
                while(currentEstimate > 0) 
            	{
                	foreach(XPTable.Models.Row row in lvwResourceActuals.TableModel.Rows) 
	            	{
	            		if (currentEstimate > Unity.TimeboxerCore.Properties.Settings.Default.MinTaskDurationForEstimates) {
	            			row.Cells[2].Text = (Double.Parse(row.Cells[2].Text) + Unity.TimeboxerCore.Properties.Settings.Default.MinTaskDurationForEstimates).ToString();
	            			currentEstimate -= Unity.TimeboxerCore.Properties.Settings.Default.MinTaskDurationForEstimates;
	            		} else {
	            			row.Cells[2].Text = (Double.Parse(row.Cells[2].Text) + currentEstimate).ToString();
	            			currentEstimate = 0;
	            			break;
	            		}
	            	}
            	}
            }
        }

        /// <summary>
        /// New tasks start with no rows. Each row's Tag and _allocatedRcs share the same
        /// ResourceCommitmentDTO instance, which lets removeResourceToolStripMenuItem_Click remove
        /// it from the list by reference.
        /// </summary>
        protected void LoadResourcesListView()
        {
            lvwResourceActuals.TableModel.Rows.Clear();
            _allocatedRcs.Clear();
            if (_taskIsNew)
                return;

            TaskDTO task = _model.GetTaskFacade().GetTask(_taskId);
            // Note that the list of ResourceCommitmentsTaskAllocations is pretty much the same as ResourceCommitments
            // except we are interested in the actual (time spent) data of ResourceCommitmentsTaskAllocations
            IList<ResourceCommitmentTaskAllocationDTO> rcs = _model.GetResourceFacade().GetUpdatableResourceCommitmentTaskAllocations(task);
            foreach (ResourceCommitmentTaskAllocationDTO rc in rcs)
            {
                XPTable.Models.Row row = new XPTable.Models.Row();
                row.Editable = true;
                row.Tag = _model.GetResourceFacade().GetResourceCommitment(rc.ResourceCommitmentId);
                row.ForeColor = CustomListHeaderRenderer.CellEditableColor;
                XPTable.Models.Cell cell = new XPTable.Models.Cell("", ilListIcons.Images["resource"]);
                row.Cells.Add(cell);
                cell = new XPTable.Models.Cell(rc.ResourceName);
                cell.Editable = false;
                cell.ForeColor = CustomListHeaderRenderer.CellNotEditableColor;
                row.Cells.Add(cell);
                // Shows the total allocation, worked plus remaining. SaveResourceCommitments
                // subtracts the worked part again.
                cell = new XPTable.Models.Cell((rc.ActualDurationRemaining + rc.ActualDurationWorked).ToString());
                cell.Editable = true;
                row.Cells.Add(cell);
                lvwResourceActuals.TableModel.Rows.Add(row);
                _allocatedRcs.Add((ResourceCommitmentDTO)row.Tag);
                lvwResourceActuals.EndUpdate();
            }
        }

        protected void LoadCustomTaskAttributesListView()
        {
            lvwCustomTaskAttributes.TableModel.Rows.Clear();

            IList<CustomTaskAttributeDTO> attributes = _model.GetTaskFacade().GetCustomTaskAttributes();
           
            foreach (CustomTaskAttributeDTO cta in attributes)
            {
                // - create a custom attribute row and add it to the list
                XPTable.Models.Row row = new XPTable.Models.Row();
                row.Editable = true;
                row.Tag = cta;
                row.ForeColor = CustomListHeaderRenderer.CellNotEditableColor;

                XPTable.Models.Cell cell = new XPTable.Models.Cell("", ilListIcons.Images["custom_task"]);
                row.Cells.Add(cell);

                cell = new XPTable.Models.Cell(cta.Name);
                cell.Editable = false;
                cell.ForeColor = CustomListHeaderRenderer.CellNotEditableColor;
                row.Cells.Add(cell);

                // An existing task shows its stored value, and a new one shows the attribute's
                // default text.
                if(!_taskIsNew)
                {   // - if the task is for an exiting task -> load the corresponding value for the ctav
                    CustomTaskAttributeValueDTO ctav = _model.GetTaskFacade().GetCTAValue(_taskId, cta.Id);
                    cell = new XPTable.Models.Cell(ctav.Value.ToString());
                }
                else
                {   // - if the task is new -> load the default attribute value
                    cell = new XPTable.Models.Cell(cta.DefaultValueStr);
                }

                cell.Editable = true;
                cell.ForeColor = CustomListHeaderRenderer.CellEditableColor;
                row.Cells.Add(cell);

                lvwCustomTaskAttributes.TableModel.Rows.Add(row);
            }
        }

        /// <summary>
        /// Must run before the other two saves: for a new task it creates the record and sets
        /// _taskId, which they then read.
        /// </summary>
        private void SaveTask()
        {
            TaskDTO task;
            // The estimate is read first, so that text that is not a number stops the save before
            // a new task is created.
            double estimate = _tbStatus == TimeboxStatus.SETUP ? double.Parse(txtCurrentEstimate.Text) : 0;
            // A new task is created once: when a later value of the dialog is refused, the next OK
            // saves into the task already created.
            if (_taskId == -1)
            {
                task = _model.GetTaskFacade().CreateNewTask(_timeboxId, _parentTaskId, _type);
            }
            else
            {
                task = _model.GetTaskFacade().GetTask(_taskId);
            }
            _taskId = task.Id;

            task.Name = txtName.Text;
            task.Description = txtDescription.Text;

            // The estimate is written to InitialEstimate only while the timebox is in SETUP, and is
            // ignored otherwise.
            if (_tbStatus == TimeboxStatus.SETUP)
                task.InitialEstimate = estimate;

            task.MoSCoW = (MoSCoW)Enum.Parse(typeof(MoSCoW), MessageLoader.GetControlLabel(this, "MoSCoWEnum" + cmbMoSCoW.SelectedItem.ToString()));
            task.Closed = chkClosed.Checked;
            // A closed timebox shows a warning, and the resource and attribute saves still run
            // afterwards.
            try{
            	_model.GetTaskFacade().UpdateTask(task, null);
            } catch (TimeboxClosedException e) {
            	UniException uniException = e as UniException;
        		UniMessage uniMessage = UniErrorHandler.GetInstance().Messages.GetMessage(uniException.MsgID);
                MessageBox.Show(uniMessage.Tip, uniMessage.Cause, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void SaveResourceCommitments()
        {
            // Update work allocated for each resource commitment
            TaskDTO task = _model.GetTaskFacade().GetTask(_taskId);
            IList<ResourceCommitmentTaskAllocationDTO> workRcTaskAlloc = new List<ResourceCommitmentTaskAllocationDTO>();
            foreach (XPTable.Models.Row row in lvwResourceActuals.TableModel.Rows)
            {
                ResourceCommitmentDTO rc = (ResourceCommitmentDTO)row.Tag;
                ResourceCommitmentTaskAllocationDTO rcta =
                    _model.GetResourceFacade().GetResourceCommitmentTaskAllocation(_taskId, rc.Id);

                // The cell holds the total, so remaining = entered total - worked. For example,
                // worked 3 and entered 6 gives remaining 3.
                rcta.ActualDurationRemaining = (double)Convert.ChangeType(row.Cells[2].Text, typeof(double))
                            - rcta.ActualDurationWorked;
                
                workRcTaskAlloc.Add(rcta);
            }

            // unassign any removed resourceCommitments
            IList<ResourceCommitmentTaskAllocationDTO> rcTaskAllocs =
                _model.GetResourceFacade().GetResourceCommitmentTaskAllocations(task);
            // Any allocation stored for the task whose Id matches no row is unassigned before the
            // rest are updated.
            foreach (ResourceCommitmentTaskAllocationDTO rcta in rcTaskAllocs)
            {
                bool found = false;
                foreach (ResourceCommitmentTaskAllocationDTO rcta2 in workRcTaskAlloc)
                {
                    if (rcta2.Id == rcta.Id)
                    {
                        found = true;
                        break;
                    }
                }
                if (!found)
                {
                    _model.GetTaskFacade().UnassignResourceCommitment(_taskId, rcta.ResourceCommitmentId);
                }
            }

            // the method expects the actual REMAINING duration of rcs
            _model.GetResourceFacade().UpdateResourceCommitmentTaskAllocations(workRcTaskAlloc);
        }

        private void SaveCustomTaskAttributes()
        {
            foreach (XPTable.Models.Row row in lvwCustomTaskAttributes.TableModel.Rows)
            {
                // - for every custom task attribute in the listview
                CustomTaskAttributeDTO cta = (CustomTaskAttributeDTO)row.Tag;

                // - fetch its corresponding value and proceed to update it from the listview
                CustomTaskAttributeValueDTO ctav = _model.GetTaskFacade().GetCTAValue(_taskId, cta.Id);
                // The value cell is the last one. Its text is converted to the attribute's
                // declared type.
                ctav.Value = Convert.ChangeType(row.Cells[row.Cells.Count - 1].Text, cta.Type);

                _model.GetTaskFacade().UpdateCTAValue(ctav);
            }
        }

		#endregion

        /// <summary>
        /// Wired to the Leave events of the estimate box and the MoSCoW combo. Only leaving one of
        /// them, or a new task, sets the flag.
        /// </summary>
        private void Widgit_ValueChanged(object sender, EventArgs e)
        {
            _taskChanged = true;
        }

        private void txtCurrentEstimate_TextChanged(object sender, EventArgs e)
        {
            // _prevCurrentEst is null during construction, so the first Text set by
            // LoadTextWidgits does not redistribute and the loaded actuals survive.
            if (_prevCurrentEst != null && _prevCurrentEst != txtCurrentEstimate.Text)
                ReloadResourceListView();

            _prevCurrentEst = txtCurrentEstimate.Text;
        }

        private void SetTaskValuesDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Other close reasons, such as the application or Windows shutting down, close without
            // saving or asking.
            if (e.CloseReason == CloseReason.UserClosing || e.CloseReason == CloseReason.None)
            {
                try
                {
                    if (DialogResult == DialogResult.OK)
                    {
                        // Notifications are held back across the three saves so that listeners get a
                        // single change event afterwards.
                        _model.SuppressNotification = true;
                        SaveTask();
                        SaveResourceCommitments();
                        SaveCustomTaskAttributes();
                        _model.SuppressNotification = false;
                        _model.NotifyChanged(
                            _taskIsNew ? ModelChangeType.Added : ModelChangeType.ChildChanged
                            );

                    }
                    else
                    {
                        // Despite its name, cancel == false means the user chose Cancel at the prompt,
                        // which keeps the dialog open. Yes saves and No discards.
                        bool cancel = true;
                        if (_taskChanged)
                            switch (MessageBox.Show(this,
                                MessageLoader.GetMsgBoxText(this, "cancel"),
                                MessageLoader.GetMsgBoxTitle(this, "cancel"),
                                MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question))
                            {
                                case DialogResult.Yes:
                                    _model.SuppressNotification = true;
                                    SaveTask();
                                    SaveResourceCommitments();
                                    SaveCustomTaskAttributes();
                                    _model.SuppressNotification = false;
                                    _model.NotifyChanged(
                                        ModelChangeType.ChildChanged
                                        );
                                    break;
                                case DialogResult.No:
                                    break;
                                default:
                                    cancel = false;
                                    break;
                            }
                        if (!cancel)
                            e.Cancel = true;
                    }
                }
                catch (FormatException ex)
                {
                    // An estimate, days or attribute value that is not a number keeps the dialog
                    // open to be corrected, and the model's notifications are turned back on.
                    _model.SuppressNotification = false;
                    e.Cancel = true;
                    Application.OnThreadException(ex);
                }
            }
        }

        private void txtCurrentEstimate_Click(object sender, EventArgs e)
        {
            txtCurrentEstimate.SelectAll();
        }

        /// <summary>
        /// Loads the ToolTipText and Text from resources.
        /// </summary>
        /// <param name="parent"></param>
        private void SetDefaultWidgitText(Control parent)
        {
            // Children are handled first. A control's designer Text is used as its resource key,
            // and controls with empty Text are left alone.
            foreach (Control control in parent.Controls)
            {
                SetDefaultWidgitText(control);
            }
            if (parent.Text != "")
                parent.Text = MessageLoader.GetControlLabel(this, parent.Text);
        }

        private void cxmResources_Opening(object sender, CancelEventArgs e)
        {
            addResourceToolStripMenuItem.DropDown.Items.Clear();

            if (lvwResourceActuals.SelectedIndicies.Length == 0)
                removeResourceToolStripMenuItem.Enabled = false;
            else
                removeResourceToolStripMenuItem.Enabled = true;

            // Offers only commitments of this timebox that have no row yet. When none are left, a
            // disabled placeholder item is shown instead.
            IList<ResourceCommitmentDTO> rcs = _model.GetResourceFacade().GetResourceCommitments(_model.GetTimeboxFacade().GetTimebox(_timeboxId));
            foreach (ResourceCommitmentDTO rc in rcs)
            {
                //check if resource already assigned
                bool found = false;
                foreach (XPTable.Models.Row row in lvwResourceActuals.TableModel.Rows)
                {
                    if (((ResourceCommitmentDTO)row.Tag).Id == rc.Id)
                    {
                        found = true;
                        break;
                    }
                }

                if (!found)
                {
                    ToolStripMenuItem mnuItem = new ToolStripMenuItem(
                        _model.GetResourceFacade().GetResource(rc.ResourceId).FullName
                        );
                    mnuItem.Click += new EventHandler(mnuItem_Click);
                    mnuItem.Tag = rc;
                    addResourceToolStripMenuItem.DropDown.Items.Add(mnuItem);
                }
            }
            if (addResourceToolStripMenuItem.DropDown.Items.Count == 0)
            {
                ToolStripMenuItem mnuItem = new ToolStripMenuItem("(none available)");
                mnuItem.Enabled = false;
                addResourceToolStripMenuItem.DropDown.Items.Add(mnuItem);
            }
        }

        private void mnuItem_Click(object sender, EventArgs e)
        {
            ResourceCommitmentDTO rc = (ResourceCommitmentDTO)((ToolStripMenuItem)sender).Tag;
            // Adding a resource triggers ReloadResourceListView, which spreads the estimate again
            // over all rows.
            _allocatedRcs.Add(rc);
            ReloadResourceListView();
        }

        private void removeResourceToolStripMenuItem_Click(object sender, EventArgs e)
        {
            foreach (int index in lvwResourceActuals.SelectedIndicies)
            {
                ResourceCommitmentDTO rc = 
                    (ResourceCommitmentDTO)lvwResourceActuals.TableModel.Rows[index].Tag;
                // Removes by reference, which works because the Tag is the same instance held in
                // _allocatedRcs. The list is only reloaded after all removals.
                _allocatedRcs.Remove(rc);
            }
            
            ReloadResourceListView();
        }

        #region C# generated code

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private IContainer components;
        private GroupBoxBase groupBoxBase1;
        private ListViewExBase lvwResourceActuals;
        private Unity.WidgitLibrary.ButtonBase cmdDone;
        private LabelBase labelBase1;
        private Unity.WidgitLibrary.TextBoxBase txtDescription;
        private LabelBase labelBase4;
        private CustomComponents.MoSCoWCombo cmbMoSCoW;
        private LabelBase labelBase5;
        private Unity.WidgitLibrary.TextBoxBase txtCurrentEstimate;
        private Unity.WidgitLibrary.ButtonBase cmdCancel;
        private CheckBoxBase chkClosed;
        private Unity.WidgitLibrary.TextBoxBase txtName;
        private LabelBase lblName;
        private PanelBase pnlDetails;
        private Splitter splitter1;
        private PanelBase pnlResource;
        private LabelBase lblDSDMStage;
        private ImageList ilDSDMStages;
        private LabelBase lblActualStage;
        private ContextMenuStripBase cxmResources;
        private ToolStripMenuItem addResourceToolStripMenuItem;
        private ToolStripMenuItem removeResourceToolStripMenuItem;
        private SplitContainer splitContainer1;
        private GroupBoxBase groupBoxBase2;
        private ListViewExBase lvwCustomTaskAttributes;
        private ImageList ilListIcons;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SetTaskValuesDialog));
            this.groupBoxBase1 = new Unity.WidgitLibrary.GroupBoxBase(this.components);
            this.lvwResourceActuals = new Unity.WidgitLibrary.ListViewExBase(this.components);
            this.cxmResources = new Unity.WidgitLibrary.ContextMenuStripBase(this.components);
            this.addResourceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.removeResourceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cmdDone = new Unity.WidgitLibrary.ButtonBase();
            this.labelBase1 = new Unity.WidgitLibrary.LabelBase(this.components);
            this.txtDescription = new Unity.WidgitLibrary.TextBoxBase();
            this.labelBase4 = new Unity.WidgitLibrary.LabelBase(this.components);
            this.labelBase5 = new Unity.WidgitLibrary.LabelBase(this.components);
            this.txtCurrentEstimate = new Unity.WidgitLibrary.TextBoxBase();
            this.cmdCancel = new Unity.WidgitLibrary.ButtonBase();
            this.chkClosed = new Unity.WidgitLibrary.CheckBoxBase(this.components);
            this.txtName = new Unity.WidgitLibrary.TextBoxBase();
            this.lblName = new Unity.WidgitLibrary.LabelBase(this.components);
            this.pnlDetails = new Unity.WidgitLibrary.PanelBase(this.components);
            this.lblActualStage = new Unity.WidgitLibrary.LabelBase(this.components);
            this.lblDSDMStage = new Unity.WidgitLibrary.LabelBase(this.components);
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.pnlResource = new Unity.WidgitLibrary.PanelBase(this.components);
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.groupBoxBase2 = new Unity.WidgitLibrary.GroupBoxBase(this.components);
            this.lvwCustomTaskAttributes = new Unity.WidgitLibrary.ListViewExBase(this.components);
            this.ilDSDMStages = new System.Windows.Forms.ImageList(this.components);
            this.ilListIcons = new System.Windows.Forms.ImageList(this.components);
            this.cmbMoSCoW = new Unity.TimeboxerApp.GUI.CustomComponents.MoSCoWCombo(this.components);
            this.groupBoxBase1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lvwResourceActuals)).BeginInit();
            this.cxmResources.SuspendLayout();
            this.pnlDetails.SuspendLayout();
            this.pnlResource.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.groupBoxBase2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lvwCustomTaskAttributes)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBoxBase1
            // 
            this.groupBoxBase1.Controls.Add(this.lvwResourceActuals);
            this.groupBoxBase1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxBase1.ForeColor = System.Drawing.Color.Purple;
            this.groupBoxBase1.Location = new System.Drawing.Point(0, 0);
            this.groupBoxBase1.Name = "groupBoxBase1";
            this.groupBoxBase1.Padding = new System.Windows.Forms.Padding(5);
            this.groupBoxBase1.Size = new System.Drawing.Size(289, 143);
            this.groupBoxBase1.TabIndex = 0;
            this.groupBoxBase1.TabStop = false;
            this.groupBoxBase1.Text = "ResourceBreakdown";
            // 
            // lvwResourceActuals
            // 
            this.lvwResourceActuals.ContextMenuStrip = this.cxmResources;
            this.lvwResourceActuals.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvwResourceActuals.ForeColor = System.Drawing.Color.Purple;
            this.lvwResourceActuals.FullRowSelect = true;
            this.lvwResourceActuals.Location = new System.Drawing.Point(5, 18);
            this.lvwResourceActuals.Name = "lvwResourceActuals";
            this.lvwResourceActuals.NoItemsText = "There are no resources assigned to this task";
            this.lvwResourceActuals.Size = new System.Drawing.Size(279, 120);
            this.lvwResourceActuals.TabIndex = 0;
            this.lvwResourceActuals.Text = "listViewExBase1";
            // 
            // cxmResources
            // 
            this.cxmResources.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addResourceToolStripMenuItem,
            this.removeResourceToolStripMenuItem});
            this.cxmResources.Name = "contextMenuStripBase1";
            this.cxmResources.Size = new System.Drawing.Size(173, 48);
            this.cxmResources.Opening += new System.ComponentModel.CancelEventHandler(this.cxmResources_Opening);
            // 
            // addResourceToolStripMenuItem
            // 
            this.addResourceToolStripMenuItem.Name = "addResourceToolStripMenuItem";
            this.addResourceToolStripMenuItem.Size = new System.Drawing.Size(172, 22);
            this.addResourceToolStripMenuItem.Text = "Add Resource";
            // 
            // removeResourceToolStripMenuItem
            // 
            this.removeResourceToolStripMenuItem.Name = "removeResourceToolStripMenuItem";
            this.removeResourceToolStripMenuItem.Size = new System.Drawing.Size(172, 22);
            this.removeResourceToolStripMenuItem.Text = "Remove Resource";
            this.removeResourceToolStripMenuItem.Click += new System.EventHandler(this.removeResourceToolStripMenuItem_Click);
            // 
            // cmdDone
            // 
            this.cmdDone.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.cmdDone.BackColor = System.Drawing.Color.Transparent;
            this.cmdDone.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.cmdDone.Font = new System.Drawing.Font("Helvetica", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmdDone.ForeColor = System.Drawing.Color.DimGray;
            this.cmdDone.Location = new System.Drawing.Point(257, 149);
            this.cmdDone.Name = "cmdDone";
            this.cmdDone.Size = new System.Drawing.Size(75, 23);
            this.cmdDone.TabIndex = 1;
            this.cmdDone.Text = "OK";
            this.cmdDone.UseVisualStyleBackColor = true;
            // 
            // labelBase1
            // 
            this.labelBase1.AutoSize = true;
            this.labelBase1.BackColor = System.Drawing.Color.Transparent;
            this.labelBase1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelBase1.ForeColor = System.Drawing.Color.Purple;
            this.labelBase1.Location = new System.Drawing.Point(12, 40);
            this.labelBase1.Name = "labelBase1";
            this.labelBase1.Size = new System.Drawing.Size(60, 13);
            this.labelBase1.TabIndex = 2;
            this.labelBase1.Text = "Description";
            // 
            // txtDescription
            // 
            this.txtDescription.AcceptsReturn = true;
            this.txtDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.txtDescription.BackColor = System.Drawing.SystemColors.Window;
            this.txtDescription.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtDescription.ForeColor = System.Drawing.Color.Black;
            this.txtDescription.IsEditable = true;
            this.txtDescription.Location = new System.Drawing.Point(118, 40);
            this.txtDescription.Multiline = true;
            this.txtDescription.Name = "txtDescription";
            this.txtDescription.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtDescription.Size = new System.Drawing.Size(457, 96);
            this.txtDescription.TabIndex = 3;
            // 
            // labelBase4
            // 
            this.labelBase4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.labelBase4.AutoSize = true;
            this.labelBase4.BackColor = System.Drawing.Color.Transparent;
            this.labelBase4.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelBase4.ForeColor = System.Drawing.Color.Purple;
            this.labelBase4.Location = new System.Drawing.Point(11, 145);
            this.labelBase4.Name = "labelBase4";
            this.labelBase4.Size = new System.Drawing.Size(50, 13);
            this.labelBase4.TabIndex = 6;
            this.labelBase4.Text = "MoSCoW";
            this.labelBase4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelBase5
            // 
            this.labelBase5.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.labelBase5.AutoSize = true;
            this.labelBase5.BackColor = System.Drawing.Color.Transparent;
            this.labelBase5.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelBase5.ForeColor = System.Drawing.Color.Purple;
            this.labelBase5.Location = new System.Drawing.Point(11, 173);
            this.labelBase5.Name = "labelBase5";
            this.labelBase5.Size = new System.Drawing.Size(48, 13);
            this.labelBase5.TabIndex = 8;
            this.labelBase5.Text = "Estimate";
            // 
            // txtCurrentEstimate
            // 
            this.txtCurrentEstimate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.txtCurrentEstimate.BackColor = System.Drawing.SystemColors.Window;
            this.txtCurrentEstimate.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtCurrentEstimate.ForeColor = System.Drawing.Color.Black;
            this.txtCurrentEstimate.IsEditable = true;
            this.txtCurrentEstimate.Location = new System.Drawing.Point(117, 168);
            this.txtCurrentEstimate.Name = "txtCurrentEstimate";
            this.txtCurrentEstimate.ScrollBars = System.Windows.Forms.ScrollBars.Horizontal;
            this.txtCurrentEstimate.Size = new System.Drawing.Size(98, 21);
            this.txtCurrentEstimate.TabIndex = 9;
            this.txtCurrentEstimate.TextChanged += new System.EventHandler(this.txtCurrentEstimate_TextChanged);
            this.txtCurrentEstimate.Click += new System.EventHandler(this.txtCurrentEstimate_Click);
            this.txtCurrentEstimate.Leave += new System.EventHandler(this.Widgit_ValueChanged);
            // 
            // cmdCancel
            // 
            this.cmdCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdCancel.BackColor = System.Drawing.Color.Transparent;
            this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cmdCancel.Font = new System.Drawing.Font("Helvetica", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmdCancel.ForeColor = System.Drawing.Color.DimGray;
            this.cmdCancel.Location = new System.Drawing.Point(492, 149);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new System.Drawing.Size(75, 23);
            this.cmdCancel.TabIndex = 2;
            this.cmdCancel.Text = "Cancel";
            this.cmdCancel.UseVisualStyleBackColor = true;
            // 
            // chkClosed
            // 
            this.chkClosed.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.chkClosed.BackColor = System.Drawing.Color.Transparent;
            this.chkClosed.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chkClosed.ForeColor = System.Drawing.Color.Purple;
            this.chkClosed.Location = new System.Drawing.Point(404, 169);
            this.chkClosed.Name = "chkClosed";
            this.chkClosed.Size = new System.Drawing.Size(100, 17);
            this.chkClosed.TabIndex = 10;
            this.chkClosed.Text = "Closed";
            this.chkClosed.UseVisualStyleBackColor = false;
            // 
            // txtName
            // 
            this.txtName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.txtName.BackColor = System.Drawing.SystemColors.Window;
            this.txtName.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtName.ForeColor = System.Drawing.Color.Black;
            this.txtName.IsEditable = true;
            this.txtName.Location = new System.Drawing.Point(118, 11);
            this.txtName.Name = "txtName";
            this.txtName.ScrollBars = System.Windows.Forms.ScrollBars.Horizontal;
            this.txtName.Size = new System.Drawing.Size(457, 21);
            this.txtName.TabIndex = 1;
            // 
            // lblName
            // 
            this.lblName.AutoSize = true;
            this.lblName.BackColor = System.Drawing.Color.Transparent;
            this.lblName.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblName.ForeColor = System.Drawing.Color.Purple;
            this.lblName.Location = new System.Drawing.Point(13, 14);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(34, 13);
            this.lblName.TabIndex = 0;
            this.lblName.Text = "Name";
            // 
            // pnlDetails
            // 
            this.pnlDetails.BackColor = System.Drawing.Color.Transparent;
            this.pnlDetails.Controls.Add(this.lblActualStage);
            this.pnlDetails.Controls.Add(this.lblDSDMStage);
            this.pnlDetails.Controls.Add(this.lblName);
            this.pnlDetails.Controls.Add(this.txtName);
            this.pnlDetails.Controls.Add(this.chkClosed);
            this.pnlDetails.Controls.Add(this.txtCurrentEstimate);
            this.pnlDetails.Controls.Add(this.labelBase5);
            this.pnlDetails.Controls.Add(this.cmbMoSCoW);
            this.pnlDetails.Controls.Add(this.labelBase4);
            this.pnlDetails.Controls.Add(this.txtDescription);
            this.pnlDetails.Controls.Add(this.labelBase1);
            this.pnlDetails.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlDetails.Location = new System.Drawing.Point(0, 0);
            this.pnlDetails.MinimumSize = new System.Drawing.Size(400, 120);
            this.pnlDetails.Name = "pnlDetails";
            this.pnlDetails.Size = new System.Drawing.Size(583, 195);
            this.pnlDetails.TabIndex = 0;
            // 
            // lblActualStage
            // 
            this.lblActualStage.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.lblActualStage.BackColor = System.Drawing.Color.Transparent;
            this.lblActualStage.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.lblActualStage.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblActualStage.Location = new System.Drawing.Point(490, 145);
            this.lblActualStage.Name = "lblActualStage";
            this.lblActualStage.Size = new System.Drawing.Size(80, 12);
            this.lblActualStage.TabIndex = 14;
            this.lblActualStage.Text = "No Stage";
            // 
            // lblDSDMStage
            // 
            this.lblDSDMStage.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.lblDSDMStage.BackColor = System.Drawing.Color.Transparent;
            this.lblDSDMStage.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDSDMStage.ForeColor = System.Drawing.Color.Purple;
            this.lblDSDMStage.Location = new System.Drawing.Point(407, 145);
            this.lblDSDMStage.Name = "lblDSDMStage";
            this.lblDSDMStage.Size = new System.Drawing.Size(100, 12);
            this.lblDSDMStage.TabIndex = 13;
            this.lblDSDMStage.Text = "DSDMStage";
            // 
            // splitter1
            // 
            this.splitter1.Dock = System.Windows.Forms.DockStyle.Top;
            this.splitter1.Location = new System.Drawing.Point(0, 195);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(583, 3);
            this.splitter1.TabIndex = 17;
            this.splitter1.TabStop = false;
            // 
            // pnlResource
            // 
            this.pnlResource.BackColor = System.Drawing.Color.Transparent;
            this.pnlResource.Controls.Add(this.splitContainer1);
            this.pnlResource.Controls.Add(this.cmdCancel);
            this.pnlResource.Controls.Add(this.cmdDone);
            this.pnlResource.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlResource.Location = new System.Drawing.Point(0, 198);
            this.pnlResource.Name = "pnlResource";
            this.pnlResource.Size = new System.Drawing.Size(583, 180);
            this.pnlResource.TabIndex = 1;
            // 
            // splitContainer1
            // 
            this.splitContainer1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.splitContainer1.Location = new System.Drawing.Point(3, 0);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.groupBoxBase1);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.groupBoxBase2);
            this.splitContainer1.Size = new System.Drawing.Size(577, 143);
            this.splitContainer1.SplitterDistance = 289;
            this.splitContainer1.TabIndex = 3;
            // 
            // groupBoxBase2
            // 
            this.groupBoxBase2.Controls.Add(this.lvwCustomTaskAttributes);
            this.groupBoxBase2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxBase2.ForeColor = System.Drawing.Color.Purple;
            this.groupBoxBase2.Location = new System.Drawing.Point(0, 0);
            this.groupBoxBase2.Name = "groupBoxBase2";
            this.groupBoxBase2.Padding = new System.Windows.Forms.Padding(5);
            this.groupBoxBase2.Size = new System.Drawing.Size(284, 143);
            this.groupBoxBase2.TabIndex = 0;
            this.groupBoxBase2.TabStop = false;
            this.groupBoxBase2.Text = "CustomAttributeValues";
            // 
            // lvwCustomTaskAttributes
            // 
            this.lvwCustomTaskAttributes.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvwCustomTaskAttributes.ForeColor = System.Drawing.Color.Purple;
            this.lvwCustomTaskAttributes.FullRowSelect = true;
            this.lvwCustomTaskAttributes.Location = new System.Drawing.Point(5, 18);
            this.lvwCustomTaskAttributes.Name = "lvwCustomTaskAttributes";
            this.lvwCustomTaskAttributes.NoItemsText = "There are currently no custom attributes in this project";
            this.lvwCustomTaskAttributes.Size = new System.Drawing.Size(274, 120);
            this.lvwCustomTaskAttributes.TabIndex = 0;
            this.lvwCustomTaskAttributes.Text = "listViewExBase1";
            // 
            // ilDSDMStages
            // 
            this.ilDSDMStages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilDSDMStages.ImageStream")));
            this.ilDSDMStages.TransparentColor = System.Drawing.Color.Transparent;
            this.ilDSDMStages.Images.SetKeyName(0, "dsdm_i");
            this.ilDSDMStages.Images.SetKeyName(1, "dsdm_r");
            this.ilDSDMStages.Images.SetKeyName(2, "dsdm_c");
            // 
            // ilListIcons
            // 
            this.ilListIcons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilListIcons.ImageStream")));
            this.ilListIcons.TransparentColor = System.Drawing.Color.Transparent;
            this.ilListIcons.Images.SetKeyName(0, "resource");
            this.ilListIcons.Images.SetKeyName(1, "custom_task");
            // 
            // cmbMoSCoW
            // 
            this.cmbMoSCoW.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cmbMoSCoW.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbMoSCoW.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmbMoSCoW.ForeColor = System.Drawing.Color.Black;
            this.cmbMoSCoW.FormattingEnabled = true;
            this.cmbMoSCoW.Location = new System.Drawing.Point(117, 142);
            this.cmbMoSCoW.Name = "cmbMoSCoW";
            this.cmbMoSCoW.Size = new System.Drawing.Size(98, 21);
            this.cmbMoSCoW.TabIndex = 7;
            this.cmbMoSCoW.Leave += new System.EventHandler(this.Widgit_ValueChanged);
            // 
            // SetTaskValuesDialog
            // 
            this.AcceptButton = this.cmdDone;
            this.ClientSize = new System.Drawing.Size(583, 378);
            this.Controls.Add(this.pnlResource);
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.pnlDetails);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SetTaskValuesDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Edit Task";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SetTaskValuesDialog_FormClosing);
            this.groupBoxBase1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.lvwResourceActuals)).EndInit();
            this.cxmResources.ResumeLayout(false);
            this.pnlDetails.ResumeLayout(false);
            this.pnlDetails.PerformLayout();
            this.pnlResource.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.groupBoxBase2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.lvwCustomTaskAttributes)).EndInit();
            this.ResumeLayout(false);

        }

		#endregion
	}
}
