using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace Unity.TimeboxerApp.GUI
{
    public partial class TimeboxTaskSummaryView
    {
        private IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (_displayState != null)
            {
                _displayState.Detach(this);
            }
            if (_updateStrategy != null)
            {
                _updateStrategy.Dispose();
                _mdiMain.TaskMenu.Copying -= lvwTasks.TaskListView_Copying;
            }
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TimeboxTaskSummaryView));
            this.gbTasks = new Unity.WidgitLibrary.GroupBoxBase(this.components);
            this.lvwTasks = new Unity.TimeboxerApp.GUI.CustomComponents.TaskListViewEx(this.components);
            this.textColumn1 = new XPTable.Models.TextColumn();
            this.comboBoxColumn1 = new XPTable.Models.ComboBoxColumn();
            this.comboBoxColumn2 = new XPTable.Models.ComboBoxColumn();
            this.gbTasks.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lvwTasks)).BeginInit();
            this.SuspendLayout();
            // 
            // gbTasks
            // 
            this.gbTasks.Controls.Add(this.lvwTasks);
            this.gbTasks.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbTasks.ForeColor = System.Drawing.Color.Purple;
            this.gbTasks.Location = new System.Drawing.Point(0, 0);
            this.gbTasks.Name = "gbTasks";
            this.gbTasks.Padding = new System.Windows.Forms.Padding(5);
            this.gbTasks.Size = new System.Drawing.Size(602, 376);
            this.gbTasks.TabIndex = 2;
            this.gbTasks.TabStop = false;
            this.gbTasks.Text = "Tasks";
            // 
            // lvwTasks
            // 
            this.lvwTasks.AllowDrop = true;
            this.lvwTasks.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lvwTasks.CascadeLoad = false;
            this.lvwTasks.CellsEditable = false;
            this.lvwTasks.Columns.Collection.AddRange(new Alnonix.SftTreeNET.ColumnClass[] {
            new Alnonix.SftTreeNET.ColumnClass(100, 0, true, true, false, 0, 0, false, false, false, false, true, true, System.Drawing.Color.Empty, System.Drawing.Color.Empty, System.Drawing.Color.Empty, System.Drawing.Color.Empty, Alnonix.SftTreeNET.GridLinesOptStyleEnum.Inherit)});
            this.lvwTasks.Contents = ((Alnonix.SftTreeNET.ContentsClass)(resources.GetObject("lvwTasks.Contents")));
            this.lvwTasks.Footers.MaxLines = 2;
            this.lvwTasks.ForeColor = System.Drawing.Color.Purple;
            this.lvwTasks.Location = new System.Drawing.Point(5, 15);
            this.lvwTasks.Name = "lvwTasks";
            this.lvwTasks.ResourceDropPoint = true;
            this.lvwTasks.Size = new System.Drawing.Size(594, 358);
            this.lvwTasks.TabIndex = 1;
            // 
            // TimeboxTaskSummaryView
            // 
            this.AllowDrop = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.gbTasks);
            this.Name = "TimeboxTaskSummaryView";
            this.Size = new System.Drawing.Size(602, 376);
            this.gbTasks.ResumeLayout(false);
            this.lvwTasks.LoadComponentSettings();
            ((System.ComponentModel.ISupportInitialize)(this.lvwTasks)).EndInit();
            this.ResumeLayout(false);
        }

        private Unity.WidgitLibrary.GroupBoxBase gbTasks;
        private XPTable.Models.TextColumn textColumn1;
        private Unity.TimeboxerApp.GUI.CustomComponents.TaskListViewEx lvwTasks;
        private XPTable.Models.ComboBoxColumn comboBoxColumn1;
        private XPTable.Models.ComboBoxColumn comboBoxColumn2;
    }
}
