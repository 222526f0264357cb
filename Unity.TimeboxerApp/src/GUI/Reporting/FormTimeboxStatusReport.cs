/*
 * Shows the status report for one timebox. When the form loads, it fills a typed dataset with a
 * Resources row per resource commitment on the timebox and a Tasks row per updatable task
 * allocation of each commitment, linked to its resource row. It then adds a single TimeboxDetail
 * row holding the title and the long-form start and end dates, and binds the dataset to the
 * Crystal report that the inherited viewer displays.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Unity.WidgitLibrary;
using Unity.TimeboxerCore;
using Unity.TimeboxerCore.DTO;
using System.Collections;


namespace Unity.TimeboxerApp.GUI.Reporting
{
    public class FormTimeboxStatusReport : FormTimeboxReport
    {  
        private System.ComponentModel.IContainer components;
        private TimeboxTDS timeboxTDS;
        protected CrptTimeboxStatus crptTimeboxStatus;

        /// <summary>
        /// Form to display Timebox Status
        /// </summary>
        public FormTimeboxStatusReport(Crownwood.DotNetMagic.Common.VisualStyle style, int timeboxId, TimeboxerModel model)
            :base(style,timeboxId,model)
        {
            // The base constructor has already created crystalReportViewer1, so this step can
            // point that viewer at this form's report.
            InitializeComponent();
        }

        protected override void LoadWidgits()
        {
            TimeboxerModel.TaskFacade taskFacade = _model.GetTaskFacade();
            taskFacade.CascadedGetTasks(_timeboxId);

            TimeboxerModel.ResourceFacade resourceFacade = _model.GetResourceFacade();
            TimeboxDTO currentTimebox = _model.GetTimeboxFacade().GetTimebox(_timeboxId);

            //Build 'Task Summary' Report Field
            IList<ResourceCommitmentDTO> resourceCommitments = resourceFacade.GetResourceCommitments(currentTimebox);
            foreach (ResourceCommitmentDTO resourceCommitment in resourceCommitments)
            {
                // Each resource row stores the resource's full name and the commitment id; the
                // returned row becomes the parent of that commitment's task rows.
                TimeboxTDS.ResourcesRow resourcesRow = timeboxTDS.Resources.AddResourcesRow(resourceFacade.GetResource(resourceCommitment.ResourceId).FullName, resourceCommitment.Id);

                IList<ResourceCommitmentTaskAllocationDTO> tasks = resourceFacade.GetUpdatableResourceCommitmentTaskAllocations(resourceCommitment);
                
                foreach (ResourceCommitmentTaskAllocationDTO taskAllocation in tasks)
                {
                    // Worked and remaining durations are stored as strings through ToString.
                    timeboxTDS.Tasks.AddTasksRow(resourcesRow, taskFacade.GetTask(taskAllocation.TaskId).Name, taskAllocation.ActualDurationWorked.ToString(), taskAllocation.ActualDurationRemaining.ToString());
                }

            }

            //Build 'Timebox Detail' Report Field
            timeboxTDS.TimeboxDetail.Rows.Add(new Object[] {currentTimebox.Title, currentTimebox.StartDate.ToLongDateString(), currentTimebox.EndDate.ToLongDateString()});

            // Bound only after every row is added, so the report renders the complete data.
            this.crptTimeboxStatus.SetDataSource(timeboxTDS);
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
            this.crptTimeboxStatus = new CrptTimeboxStatus();
            ((System.ComponentModel.ISupportInitialize)(this.timeboxTDS)).BeginInit();
            this.SuspendLayout();
            // 
            // crystalReportViewer1
            // 
            this.crystalReportViewer1.ActiveViewIndex = 0;
            this.crystalReportViewer1.ReportSource = this.crptTimeboxStatus;
            this.crystalReportViewer1.SelectionFormula = null;
            this.crystalReportViewer1.ViewTimeSelectionFormula = null;
            // 
            // timeboxTDS
            // 
            this.timeboxTDS.DataSetName = "TimeboxTDS";
            this.timeboxTDS.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // FormTimeboxStatusReport
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(660, 321);
            this.Name = "FormTimeboxStatusReport";
            this.Text = "FormTimeboxStatusReport";
            ((System.ComponentModel.ISupportInitialize)(this.timeboxTDS)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
