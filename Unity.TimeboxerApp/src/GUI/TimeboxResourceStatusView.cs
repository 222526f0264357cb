/*
 * Shows one resource commitment within one timebox as a task grid, with a label giving how long
 * ago its task allocations were last updated and a button that commits every grid value. The full
 * constructor registers with the model and display state, builds the controls, initialises the
 * grid, then passes a NewObject change through ModelChanged so the first load takes the same route
 * as later changes. Model changes go to the lazy update strategy; UpdateView, the lazily updating
 * view entry point, reads tasks and the commitment from the facades and rebuilds the grid. Dispose
 * detaches from the display state and disposes the strategy.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Unity.WidgitLibrary;
using Unity.TimeboxerApp.GUI.CustomComponents;
using Unity.TimeboxerCore;
using Unity.TimeboxerCore.DTO;

namespace Unity.TimeboxerApp.GUI
{
    public class TimeboxResourceStatusView : CtrlViewBase, ILazilyUpdatingView, IDisplayStateObserver
	{
        private System.ComponentModel.IContainer components;
        private Unity.WidgitLibrary.GroupBoxBase groupBoxBase1;
        private Unity.TimeboxerApp.GUI.CustomComponents.TaskGridView tgvTasks;
        private System.Windows.Forms.Label lblLastUpdated;
        private System.Windows.Forms.Button cmdCommit;

		private TimeboxerDisplayState _displayState;
        private int _timeboxId;
        /// <summary>
        /// Resource commitment id used by Header, the commit button and UpdateView.
        /// </summary>
        private int _rcId;

        private LazyUpdateStrategy _updateStrategy;

		protected override void Dispose( bool disposing )
		{
			// Detaching and strategy disposal run whether or not disposing is true, before the
			// base class disposes.
			_displayState.Detach(this);
			_updateStrategy.Dispose();
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}


		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.groupBoxBase1 = new Unity.WidgitLibrary.GroupBoxBase(this.components);
            this.lblLastUpdated = new System.Windows.Forms.Label();
            this.cmdCommit = new System.Windows.Forms.Button();
            this.tgvTasks = new Unity.TimeboxerApp.GUI.CustomComponents.TaskGridView(this.components);
            this.groupBoxBase1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tgvTasks)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBoxBase1
            // 
            this.groupBoxBase1.Controls.Add(this.cmdCommit);
            this.groupBoxBase1.Controls.Add(this.lblLastUpdated);
            this.groupBoxBase1.Controls.Add(this.tgvTasks);
            this.groupBoxBase1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxBase1.ForeColor = System.Drawing.Color.Purple;
            this.groupBoxBase1.Location = new System.Drawing.Point(5, 5);
            this.groupBoxBase1.Name = "groupBoxBase1";
            this.groupBoxBase1.Padding = new System.Windows.Forms.Padding(10);
            this.groupBoxBase1.Size = new System.Drawing.Size(450, 318);
            this.groupBoxBase1.TabIndex = 0;
            this.groupBoxBase1.TabStop = false;
            this.groupBoxBase1.Text = "Status";
            // 
            // lblLastUpdated
            // 
            this.lblLastUpdated.AutoSize = true;
            this.lblLastUpdated.Location = new System.Drawing.Point(14, 21);
            this.lblLastUpdated.Name = "lblLastUpdated";
            this.lblLastUpdated.Size = new System.Drawing.Size(71, 13);
            this.lblLastUpdated.TabIndex = 1;
            this.lblLastUpdated.Text = "Last Updated";
            // 
            // cmdCommit
            // 
            this.cmdCommit.Location = new System.Drawing.Point(342, 16);
            this.cmdCommit.Name = "cmdCommit";
            this.cmdCommit.Size = new System.Drawing.Size(95, 23);
            this.cmdCommit.TabIndex = 2;
            this.cmdCommit.Text = "Commit All";
            this.cmdCommit.UseVisualStyleBackColor = true;
            this.cmdCommit.Click += new System.EventHandler(this.cmdCommit_Click);
            // 
            // tgvTasks
            // 
            this.tgvTasks.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tgvTasks.ForeColor = System.Drawing.Color.Purple;
            this.tgvTasks.FullRowSelect = true;
            this.tgvTasks.GridLines = XPTable.Models.GridLines.Both;
            this.tgvTasks.Location = new System.Drawing.Point(10, 45);
            this.tgvTasks.Name = "tgvTasks";
            this.tgvTasks.Padding = new System.Windows.Forms.Padding(5);
            this.tgvTasks.SelectionStyle = XPTable.Models.SelectionStyle.Grid;
            this.tgvTasks.Size = new System.Drawing.Size(430, 260);
            this.tgvTasks.TabIndex = 0;
            this.tgvTasks.Text = "taskGridView1";
            // 
            // TimeboxTaskView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBoxBase1);
            this.Name = "TimeboxTaskView";
            this.Padding = new System.Windows.Forms.Padding(5);
            this.Size = new System.Drawing.Size(460, 328);
            this.groupBoxBase1.ResumeLayout(false);
            this.groupBoxBase1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tgvTasks)).EndInit();
            this.ResumeLayout(false);
        }
		#endregion

        /// <summary>
        /// Raised after the grid commits, passing on the button's sender and click arguments.
        /// </summary>
        public event System.EventHandler ChangesCommited;

        public int ResourceCommitmentId
        {
            get { return _rcId; }
        }

        public string Header { get {
            // Resolves the commitment to its resource id, then the resource to its FullName, with
            // two facade lookups on every read.
            return GetTimeboxerModel().GetResourceFacade().GetResource(GetTimeboxerModel().GetResourceFacade().GetResourceCommitment(_rcId).ResourceId).FullName;
        } }

        public TimeboxResourceStatusView()
        {
            InitializeComponent();
        }

        public TimeboxResourceStatusView(TimeboxerModel model, TimeboxController controller, TimeboxerDisplayState displayState, int timeboxId, int rcId)
        {
            SetStyle(System.Windows.Forms.ControlStyles.DoubleBuffer, true);
            SetStyle(System.Windows.Forms.ControlStyles.AllPaintingInWmPaint, true);
            SetModel(model);
            model.RegisterListener(this);
            SetController(controller);
            _displayState = displayState;
            _displayState.Attach(this);
            _timeboxId = timeboxId;
            _rcId = rcId;
            // Created after _displayState is assigned because the strategy is handed that state.
            _updateStrategy = new LazyUpdateStrategy(this, _displayState);

            InitializeComponent();
            // Must follow InitializeComponent, which creates tgvTasks.
            tgvTasks.Initialise(GetTimeboxController(), GetTimeboxerModel(), _displayState);

            ModelChanged(Unity.MVC.ModelChangeType.NewObject);
        }

        public int TimeboxId
        {
            get { return _timeboxId; }
        }


        #region IDisplayStateObserver Members

        void IDisplayStateObserver.UpdateDisplayState()
        {
           
        }

        #endregion

        #region IModelListener Members

        public override void ModelChanged(Unity.MVC.ModelChangeType changeType)
        {
            _updateStrategy.NotifiedOfChange(changeType);
            base.ModelChanged(changeType);
        }

        #endregion

        private void cmdCommit_Click(object sender, System.EventArgs e)
        {
            tgvTasks.CommitAllValues(GetTimeboxerModel().GetResourceFacade().GetResourceCommitment(_rcId));
            ChangesCommited(sender, e);
        }

        public void UpdateView(Unity.MVC.ModelChangeType changeType)
        {
            IList<TaskDTO> tasks = GetTimeboxerModel().GetTaskFacade().CascadedGetTasks(_timeboxId);
            ResourceCommitmentDTO rcdto = GetTimeboxerModel().GetResourceFacade().GetResourceCommitment(_rcId);

            // If either lookup returns null, the grid and label keep their previous contents.
            if (tasks == null || rcdto == null) { return; }

            tgvTasks.RebuildGrid(tasks, rcdto);
            
            DateTime lastUpdated = GetTimeboxerModel().GetResourceFacade().GetResourceCommitment(_rcId).TaskAllocsLastUpdated;
            // Days truncates partial days: today on the 10th and last updated on the 7th gives 3,
            // shown as "Last Updated 3 Days Ago On" plus the short date; a later update date gives
            // a negative count.
            TimeSpan difference = TBCoreDate.GetInstance().Today - lastUpdated;
            
            lblLastUpdated.Text = "Last Updated " + difference.Days + " Days Ago On " + lastUpdated.ToShortDateString();


        }
      
    }
}
