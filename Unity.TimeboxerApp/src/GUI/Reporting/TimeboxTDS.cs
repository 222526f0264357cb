using System;
using System.Data;

namespace Unity.TimeboxerApp.GUI.Reporting
{
    /// <summary>
    /// Typed data set of the timebox reports: the timebox's title and dates, the resources committed to
    /// it, and each resource's tasks (a child of its Resources row through the commitment id).
    /// </summary>
    public class TimeboxTDS : DataSet
    {
        private DataTable tableTimeboxDetail;
        private ResourcesDataTable tableResources;
        private TasksDataTable tableTasks;

        public TimeboxTDS()
        {
            tableTimeboxDetail = new DataTable("TimeboxDetail");
            tableTimeboxDetail.Columns.Add("Timebox", typeof(string));
            tableTimeboxDetail.Columns.Add("Start", typeof(string));
            tableTimeboxDetail.Columns.Add("End", typeof(string));
            tableResources = new ResourcesDataTable();
            tableTasks = new TasksDataTable();
            // Tables are added before the relation, because a relation's columns must belong to
            // tables in this set.
            Tables.Add(tableTimeboxDetail);
            Tables.Add(tableResources);
            Tables.Add(tableTasks);
            // Adding the relation this way also creates constraints. A duplicate
            // ResourceCommitmentId in Resources throws, as does a Tasks row whose id has no
            // Resources row.
            Relations.Add("ResourcesTasks", tableResources.ResourceCommitmentIdColumn, tableTasks.ResourceCommitmentIdColumn);
        }

        public DataTable TimeboxDetail
        {
            get { return tableTimeboxDetail; }
        }

        public ResourcesDataTable Resources
        {
            get { return tableResources; }
        }

        public TasksDataTable Tasks
        {
            get { return tableTasks; }
        }

        public class ResourcesDataTable : DataTable
        {
            internal ResourcesDataTable()
                : base("Resources")
            {
                Columns.Add("Resource", typeof(string));
                // The key of the relation to Tasks; only the report's data, not a field it prints.
                Columns.Add("ResourceCommitmentId", typeof(int)).ColumnMapping = MappingType.Hidden;
            }

            internal DataColumn ResourceCommitmentIdColumn
            {
                get { return Columns["ResourceCommitmentId"]; }
            }

            public ResourcesRow AddResourcesRow(string resourceName, int resourceCommitmentId)
            {
                ResourcesRow row = (ResourcesRow)NewRow();
                // Values follow column order: the resource name, then ResourceCommitmentId.
                row.ItemArray = new object[] { resourceName, resourceCommitmentId };
                Rows.Add(row);
                return row;
            }

            /// <summary>
            /// Together with NewRowFromBuilder, this makes NewRow return a ResourcesRow. Without
            /// it, the cast in AddResourcesRow fails.
            /// </summary>
            protected override Type GetRowType()
            {
                return typeof(ResourcesRow);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new ResourcesRow(builder);
            }
        }

        public class ResourcesRow : DataRow
        {
            internal ResourcesRow(DataRowBuilder rb)
                : base(rb)
            {
            }
        }

        public class TasksDataTable : DataTable
        {
            internal TasksDataTable()
                : base("Tasks")
            {
                Columns.Add("ResourceCommitmentId", typeof(int));
                Columns.Add("Task", typeof(string));
                // Worked and Remaining are strings, so the report can print but not sum them.
                Columns.Add("Worked", typeof(string));
                Columns.Add("Remaining", typeof(string));
            }

            internal DataColumn ResourceCommitmentIdColumn
            {
                get { return Columns["ResourceCommitmentId"]; }
            }

            public DataRow AddTasksRow(ResourcesRow parentResourcesRowByResourcesTasks, string taskName, string worked, string remaining)
            {
                // Copies the parent's commitment id, which the relation requires to already exist
                // in Resources. Values follow the column order.
                return Rows.Add(new object[] { parentResourcesRowByResourcesTasks["ResourceCommitmentId"], taskName, worked, remaining });
            }
        }
    }
}
