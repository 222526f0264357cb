using System.Collections.Generic;
using System.ComponentModel;
using Unity.TimeboxerCore;
using Unity.TimeboxerCore.DTO;
using Unity.WidgitLibrary;
using XPTable.Models;

namespace Unity.TimeboxerApp.GUI.CustomComponents
{
    /// <summary>
    /// The tasks of a timebox that one resource commitment is allocated to, with the work that
    /// resource has done on each and the work it has remaining; both are edited in place and written
    /// by CommitAllValues. The row Tag is the task's allocation to the commitment.
    /// </summary>
    public class TaskGridView : ListViewExBase
    {
        private TimeboxerModel _model;

        public TaskGridView(IContainer container) : base(container)
        {
            HeaderRenderer = new CustomListHeaderRenderer();
            ColumnModel.Columns.Add(NewColumn("Task", 200, false));
            ColumnModel.Columns.Add(NewColumn("Worked", 90, true));
            ColumnModel.Columns.Add(NewColumn("Remaining", 90, true));
        }

        private TextColumn NewColumn(string key, int width, bool editable)
        {
            TextColumn column = new TextColumn(MessageLoader.GetColumnText(this, key), width);
            column.Editable = editable;
            return column;
        }

        /// <summary>
        /// The grid reads and writes through the model; the controller and display state are not needed.
        /// </summary>
        public void Initialise(TimeboxController controller, TimeboxerModel model, TimeboxerDisplayState displayState)
        {
            _model = model;
            NoItemsText = MessageLoader.GetControlLabel(this, "NoItemsText");
        }

        /// <summary>
        /// Shows a row per task, in the order given, that the commitment is allocated to; derived
        /// tasks are not shown and closed tasks are not editable.
        /// </summary>
        public void RebuildGrid(IList<TaskDTO> tasks, ResourceCommitmentDTO resourceCommitment)
        {
            Dictionary<int, ResourceCommitmentTaskAllocationDTO> allocations = new Dictionary<int, ResourceCommitmentTaskAllocationDTO>();
            foreach (ResourceCommitmentTaskAllocationDTO allocation in
                _model.GetResourceFacade().GetUpdatableResourceCommitmentTaskAllocations(resourceCommitment))
            {
                allocations[allocation.TaskId] = allocation;
            }

            TableModel.Rows.Clear();
            foreach (TaskDTO task in tasks)
            {
                ResourceCommitmentTaskAllocationDTO allocation;
                if (!allocations.TryGetValue(task.Id, out allocation))
                    continue;
                Row row = new Row();
                row.Tag = allocation;
                row.Editable = !task.Closed;
                row.ForeColor = CustomListHeaderRenderer.CellNotEditableColor;
                row.Cells.Add(new Cell(task.Name));
                row.Cells.Add(new Cell(allocation.ActualDurationWorked.ToString()));
                row.Cells.Add(new Cell(allocation.ActualDurationRemaining.ToString()));
                if (row.Editable)
                    row.Cells[1].ForeColor = row.Cells[2].ForeColor = CustomListHeaderRenderer.CellEditableColor;
                TableModel.Rows.Add(row);
            }
            EndUpdate();
        }

        /// <summary>
        /// Writes the work done and remaining of every row of the commitment in one update, which
        /// also stamps the commitment as updated today. A cell that is not a number keeps the value
        /// it had.
        /// </summary>
        public void CommitAllValues(ResourceCommitmentDTO resourceCommitment)
        {
            List<ResourceCommitmentTaskAllocationDTO> allocations = new List<ResourceCommitmentTaskAllocationDTO>();
            foreach (Row row in TableModel.Rows)
            {
                ResourceCommitmentTaskAllocationDTO allocation = (ResourceCommitmentTaskAllocationDTO)row.Tag;
                if (allocation.ResourceCommitmentId != resourceCommitment.Id)
                    continue;
                double value;
                if (double.TryParse(row.Cells[1].Text, out value))
                    allocation.ActualDurationWorked = value;
                if (double.TryParse(row.Cells[2].Text, out value))
                    allocation.ActualDurationRemaining = value;
                allocations.Add(allocation);
            }
            _model.GetResourceFacade().UpdateResourceCommitmentTaskAllocations(allocations);
        }
    }
}
