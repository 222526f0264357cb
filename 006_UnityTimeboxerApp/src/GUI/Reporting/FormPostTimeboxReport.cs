using System;
using System.Collections.Generic;
using Unity.TimeboxerCore;
using Unity.TimeboxerCore.DTO;

namespace Unity.TimeboxerApp.GUI.Reporting
{
    public class FormPostTimeboxReport : FormTimeboxReport
    {
        private System.ComponentModel.IContainer components;
        private TimeboxTDS timeboxTDS;
        private CrptPostTimebox crptPostTimebox;

        /// <summary>
        /// Form to display the report of a closed timebox (the menu offers it only then)
        /// </summary>
        public FormPostTimeboxReport(Crownwood.DotNetMagic.Common.VisualStyle style, int timeboxId, TimeboxerModel model)
            :base(style,timeboxId,model)
        {
            InitializeComponent();
        }

        protected override void LoadWidgits()
        {
            TimeboxerModel.TaskFacade taskFacade = _model.GetTaskFacade();
            TimeboxerModel.ResourceFacade resourceFacade = _model.GetResourceFacade();
            TimeboxDTO currentTimebox = _model.GetTimeboxFacade().GetTimebox(_timeboxId);

            // Each committed resource with the work it did on each of its tasks, as they stood at closing.
            foreach (ResourceCommitmentDTO resourceCommitment in resourceFacade.GetResourceCommitments(currentTimebox))
            {
                TimeboxTDS.ResourcesRow resourcesRow = timeboxTDS.Resources.AddResourcesRow(resourceFacade.GetResource(resourceCommitment.ResourceId).FullName, resourceCommitment.Id);
                foreach (ResourceCommitmentTaskAllocationDTO taskAllocation in resourceFacade.GetUpdatableResourceCommitmentTaskAllocations(resourceCommitment))
                {
                    timeboxTDS.Tasks.AddTasksRow(resourcesRow, taskFacade.GetTask(taskAllocation.TaskId).Name, taskAllocation.ActualDurationWorked.ToString(), taskAllocation.ActualDurationRemaining.ToString());
                }
            }

            timeboxTDS.TimeboxDetail.Rows.Add(new Object[] {currentTimebox.Title, currentTimebox.StartDate.ToLongDateString(), currentTimebox.EndDate.ToLongDateString()});

            this.crptPostTimebox.SetDataSource(timeboxTDS);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.timeboxTDS = new TimeboxTDS();
            this.crptPostTimebox = new CrptPostTimebox();
            ((System.ComponentModel.ISupportInitialize)(this.timeboxTDS)).BeginInit();
            this.SuspendLayout();
            // 
            // crystalReportViewer1
            // 
            this.crystalReportViewer1.ActiveViewIndex = 0;
            this.crystalReportViewer1.ReportSource = this.crptPostTimebox;
            // 
            // timeboxTDS
            // 
            this.timeboxTDS.DataSetName = "TimeboxTDS";
            this.timeboxTDS.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // FormPostTimeboxReport
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(660, 321);
            this.Name = "FormPostTimeboxReport";
            this.Text = "FormPostTimeboxReport";
            ((System.ComponentModel.ISupportInitialize)(this.timeboxTDS)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
