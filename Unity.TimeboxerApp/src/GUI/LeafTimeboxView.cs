using System;
using System.Drawing;
using System.Windows.Forms;
using System.Configuration;
using System.Collections.Specialized;
using Crownwood.DotNetMagic.Controls;
using System.Collections.Generic;
using Unity.TimeboxerCore;
using Unity.TimeboxerCore.DTO;
using XPTable.Models;
using Unity.WidgitLibrary;
using TabPage = Crownwood.DotNetMagic.Controls.TabPage;

namespace Unity.TimeboxerApp.GUI
{
	/// <summary>
	/// Summary description for LeafTimeboxView.
	/// </summary>
	public class LeafTimeboxView : TimeboxView
	{

		/* The following colors are initialized from app settings file on first
		 * reference.
		 */
		private static Color _resourceAlertColor = Color.Empty;
		/// <summary>
		/// Color.Empty marks "not yet read", so the config section is read only on the first access
		/// that finds it unset.
		/// </summary>
		public static Color ResourceAlertColor
		{ 
			get
			{
				if (_resourceAlertColor == Color.Empty ) 
				{
					NameValueCollection settings = 
						(NameValueCollection) ConfigurationManager.GetSection("GUISettings/ColorSettings");

					_resourceAlertColor = Color.FromName( settings["ResourceAlert"] );
				}
				return _resourceAlertColor;
			}
		}

		private XPTable.Models.TextColumn textColumn1;
		private TabControlBase tabCtrl;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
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
			this.textColumn1 = new XPTable.Models.TextColumn();
			this.tabCtrl = new Unity.WidgitLibrary.TabControlBase(this.components);
			this.workflow = new Unity.TimeboxerApp.GUI.TimeboxWorkflowView();
			this.gpTimeboxDetails.SuspendLayout();
			this.SuspendLayout();
			// 
			// txtTitle
			// 
			this.txtTitle.Location = new System.Drawing.Point(60, 20);
			this.txtTitle.Size = new System.Drawing.Size(254, 20);
			// 
			// lblTitle
			// 
			this.lblTitle.Location = new System.Drawing.Point(6, 25);
			// 
			// lblEnd
			// 
			this.lblEnd.Location = new System.Drawing.Point(320, 50);
			// 
			// lblStart
			// 
			this.lblStart.Location = new System.Drawing.Point(320, 24);
			// 
			// lblObjective
			// 
			this.lblObjective.Location = new System.Drawing.Point(6, 51);
			// 
			// txtObjective
			// 
			this.txtObjective.Location = new System.Drawing.Point(60, 46);
			this.txtObjective.Size = new System.Drawing.Size(254, 20);
			// 
			// endDatetime
			// 
			this.endDatetime.Location = new System.Drawing.Point(354, 45);
			// 
			// startDatetime
			// 
			this.startDatetime.Location = new System.Drawing.Point(354, 19);
			// 
			// gpTimeboxDetails
			// 
			this.gpTimeboxDetails.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.gpTimeboxDetails.Dock = System.Windows.Forms.DockStyle.None;
			this.gpTimeboxDetails.Size = new System.Drawing.Size(492, 100);
			this.gpTimeboxDetails.Text = "Timebox";
			// 
			// tabCtrl
			// 
			this.tabCtrl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.tabCtrl.Location = new System.Drawing.Point(5, 111);
			this.tabCtrl.Name = "tabCtrl";
			this.tabCtrl.OfficeDockSides = false;
			this.tabCtrl.ShowDropSelect = false;
			this.tabCtrl.Size = new System.Drawing.Size(592, 306);
			this.tabCtrl.TabIndex = 2;
			this.tabCtrl.TextTips = true;
			// 
			// workflow
			// 
			this.workflow.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.workflow.BackColor = System.Drawing.SystemColors.Window;
			this.workflow.Location = new System.Drawing.Point(500, 5);
			this.workflow.Name = "workflow";
			this.workflow.Size = new System.Drawing.Size(97, 100);
			this.workflow.TabIndex = 3;
			this.workflow.TimeboxStatus = Unity.TimeboxerCore.DTO.TimeboxStatus.LIVE;
			this.workflow.StatusChanged += new System.EventHandler(this.workflow_StatusChanged);
			// 
			// LeafTimeboxView
			// 
			this.AllowDrop = true;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.Transparent;
			this.Controls.Add(this.workflow);
			this.Controls.Add(this.tabCtrl);
			this.Name = "LeafTimeboxView";
			this.Size = new System.Drawing.Size(602, 422);
			this.Controls.SetChildIndex(this.gpTimeboxDetails, 0);
			this.Controls.SetChildIndex(this.tabCtrl, 0);
			this.Controls.SetChildIndex(this.workflow, 0);
			this.gpTimeboxDetails.ResumeLayout(false);
			this.gpTimeboxDetails.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion

		private bool _resourceStatusViewsEnabled;
		/// <summary>
		/// Get/Set the "enabled" property of the ResourceCommitment status views (if any)
		/// </summary>
		public bool ResourceStatusViewsEnabled
		{
			get { return _resourceStatusViewsEnabled; }
			set
			{
				_resourceStatusViewsEnabled = value;
				// This covers only the resource commitment tabs, not the Task Summary tab.
				foreach(TabPage tabPage in tabCtrl.TabPages)
				{
					if (typeof(TimeboxResourceStatusView).IsAssignableFrom(tabPage.Control.GetType()))
					{
						tabPage.Enabled = _resourceStatusViewsEnabled;
					}
				}
			}
		}

		private TimeboxWorkflowView workflow;
		private TimeboxTaskSummaryView _timeboxTaskSummaryView;

		/* Overloaded constructor that takes a Model, Controller, View, DisplayState object and a Timebox ID */
		public LeafTimeboxView(TimeboxerModel model, TimeboxController controller, MDIMain mdiMain, TimeboxerDisplayState displayState, int timeboxId) : base(model, controller, mdiMain, displayState, timeboxId)
		{
			InitializeComponent();

			/* Add a the Task Summary view */
			try
			{
				_timeboxTaskSummaryView = new TimeboxTaskSummaryView( model, controller, mdiMain, displayState, timeboxId );
			}
			catch
			{
				// Refused, the half-built view lets go of the model and display state.
				Dispose();
				throw;
			}
			_timeboxTaskSummaryView.AllowDrop = true;
			_timeboxTaskSummaryView.BackColor = Color.Transparent;
			_timeboxTaskSummaryView.Name = "_timeboxTaskSummaryView";			
			this.tabCtrl.TabPages.Add( new TabPage("Timebox Summary", _timeboxTaskSummaryView ));

			/* Now set the model and controller */
			SetModel(model);
			SetController(controller);
			tabCtrl.Style = displayState.DisplayStyle;
			_displayStateUpdating = false;
			if (!this.DesignMode)
			{
				// Only at run time: this first ModelChanged call fills the view. In the designer
				// there is no model to read.
				this.ModelChanged(Unity.MVC.ModelChangeType.Object);
			}
		}

		public LeafTimeboxView()
		{
			InitializeComponent();
			/* Add a the Task Summary view */
			_timeboxTaskSummaryView = new TimeboxTaskSummaryView(  );
			_timeboxTaskSummaryView.AllowDrop = true;
			_timeboxTaskSummaryView.BackColor = Color.Transparent;
			_timeboxTaskSummaryView.Name = "_timeboxTaskSummaryView";			
			this.tabCtrl.TabPages.Add( new TabPage("Timebox Summary", _timeboxTaskSummaryView ));
			_displayStateUpdating = false;
		}

		/// <summary>
		/// Summary description for ModelChanged.
		/// </summary>
		public override void ModelChanged(Unity.MVC.ModelChangeType changeType)
		{
			_updateStrategy.NotifiedOfChange(changeType);
			base.ModelChanged(changeType);		
		}

		/// <summary>
		/// Summary description for UpdateView.
		/// </summary>
		public override void UpdateView(Unity.MVC.ModelChangeType changeType)
		{
			base.UpdateView(changeType);

			/* Request the controller to reset its view back to us, the default implementation 
			 * does nothing, but this may be overwritten by a concrete controller
			 */
			((TimeboxController) GetController()).ResetView(this);

			TimeboxDTO timebox = ((TimeboxerModel) GetModel()).GetTimeboxFacade().GetTimebox(TimeboxId);
			if (timebox == null
				|| workflow == null)
			{
				// If the timebox cannot be found or the workflow view does not exist, stop after
				// the base update and leave the tabs unchanged.
				return;
			}

			workflow.TimeboxStatus = timebox.Status;

			foreach (TabPage tabPage in tabCtrl.TabPages)
			{
				if (tabPage.Control.GetType().IsAssignableFrom(typeof(TimeboxResourceStatusView)))
				{
					// Resource tabs stay disabled while the timebox is in SETUP.
					tabPage.Control.Enabled = tabPage.Enabled = !(timebox.Status == TimeboxStatus.SETUP);
					ResourceCommitmentDTO rCommit = 
						((TimeboxerModel) GetModel()).GetResourceFacade().GetResourceCommitment(
						((TimeboxResourceStatusView) tabPage.Control).ResourceCommitmentId);
					// The title is rebuilt from the resource name on every update, so the "*" is
					// added at most once. For example, the name followed by "*" means the actuals
					// need updating.
					tabPage.Title =
						((TimeboxerModel) GetModel()).GetResourceFacade().GetResource(rCommit.ResourceId).FullName;
					if (rCommit.ActualsNeedUpdating)
					{
						tabPage.Title += "*";
					}
				}
			}
		}

		private bool _displayStateUpdating = false;

		/* Called by the Model to update the View (via the ModelChanged method) when
		 * the Model has changed.   The Model will call GetDisplayState() on the View
		 * to retrieve the new display state.
		 */

		/// <summary>
		/// Summary description for UpdateDisplayState.
		/// </summary>
		public override void UpdateDisplayState()
		{
			if (this.tabCtrl == null)
				return;
			// The flag blocks re-entry while this method runs, for example from the tab selection
			// changes it makes below. It is cleared again at the end.
			if (_displayStateUpdating)
				return;

			_displayStateUpdating = true;
			if (_displayState.LastChangedEntity == TimeboxerDisplayState.ChangedEntity.RESOURCE_COMMITMENT
				&& 
				_displayState.DisplayedTimeboxId == TimeboxId)
			{
				int updatedResourceCommitmentId = this._displayState.SelectedResourceCommitmentId;
				/* Locate the selected resource tab and make it active */
				foreach (TabPage tabPage in tabCtrl.TabPages)
				{
					if (typeof(TimeboxResourceStatusView).IsAssignableFrom(tabPage.Control.GetType()))
					{
						TimeboxResourceStatusView trsv = (TimeboxResourceStatusView) tabPage.Control;
						// Switch only when the matching tab is not already selected. Stop at the
						// first match.
						if (trsv.ResourceCommitmentId == updatedResourceCommitmentId
							&& tabPage != tabCtrl.SelectedTab)
						{
							tabCtrl.SelectedTab = tabPage;
							tabPage.Select();
							break;
						}
					}
				}
			}

			if (_displayState.LastChangedEntity == TimeboxerDisplayState.ChangedEntity.TASK
				&& _displayState.DisplayedTimeboxId == TimeboxId)
			{
				/* Locate the summary tab and make it active	*/
				foreach (TabPage tabPage in tabCtrl.TabPages)
				{
					if (typeof(TimeboxTaskSummaryView).IsAssignableFrom(tabPage.Control.GetType())
						&& tabPage != tabCtrl.SelectedTab)
					{
						tabCtrl.SelectedTab = tabPage;
						tabPage.Select();
						break;
					}
				}
			}

			// The style change applies whichever timebox is displayed.
			if (_displayState.LastChangedEntity == TimeboxerDisplayState.ChangedEntity.DISPLAY_STYLE)
			{
				tabCtrl.Style = _displayState.DisplayStyle;
			}
			base.UpdateDisplayState();
			_displayStateUpdating = false;
		}

		private void ResourceStatusView_ChangesCommited(object sender, EventArgs e)
		/* Go back to the "Summary" tab */
		{
			// Index 0 is the Summary tab. The constructors add it first, and resource tabs are
			// only ever appended after it.
			tabCtrl.SelectedIndex = 0;
		}

		private void workflow_StatusChanged(object sender, EventArgs e)
		{
			((TimeboxController) GetController()).SetStatus( workflow.TimeboxStatus );
		}

		/// <summary>
		/// Reconciles the resource tabs with rcDtos, which must not be null, and changes the
		/// caller's list. Entries matched to an existing tab are removed. Those left over get new
		/// tabs, so after the call the list holds only the new commitments. If an id appears twice,
		/// only one copy is removed, and the other adds a second tab.
		/// </summary>
		public void SetTimeboxTaskViews( IList<ResourceCommitmentDTO> rcDtos )
		{
			/* First, remove any tabs that have a ResourceStatus view corresponding to a rCommit
			 * not found in the list
			 */
			for (int i = tabCtrl.TabPages.Count - 1; i >= 0; i --)
			{
				// The loop walks backwards so that removing a tab does not shift the pages still
				// to be visited.
				TabPage tabPage = tabCtrl.TabPages[i];
				if (typeof(TimeboxResourceStatusView).IsAssignableFrom(tabPage.Control.GetType()))
				{
					bool found = false;
					TimeboxResourceStatusView trsv = (TimeboxResourceStatusView) tabPage.Control;

					foreach (ResourceCommitmentDTO rCommit in rcDtos)
					{
						if (trsv.ResourceCommitmentId == rCommit.Id)
						{
							found = true;
							rcDtos.Remove( rCommit );
							break;
						}
					}
					if (!found)
					{
						/* Get rid of this view */
						tabCtrl.TabPages.Remove(tabPage);
						// The view is disposed here because it no longer belongs to any tab.
						trsv.Dispose();
					}
				}
			}
			
			/* The remainder in the list is a set of new resource commitment status views.
			 * So for each resourceCommitment, create a TimeboxResourceStatusView and add it to a new
			 * TabPage.
			 */
			foreach (ResourceCommitmentDTO rCommit in rcDtos)
			{
				TimeboxResourceStatusView trsv = 
					new TimeboxResourceStatusView( (TimeboxerModel) GetModel(), (TimeboxController) GetController(),
						_displayState,
						((TimeboxController) GetController()).Timebox.Id,
						rCommit.Id);
				trsv.Dock = DockStyle.Fill;
				TabPage tabPage = new TabPage( trsv.Header, trsv );
				// New tabs take the current ResourceStatusViewsEnabled value.
				tabPage.Enabled = _resourceStatusViewsEnabled;
				tabCtrl.TabPages.Add(tabPage);
				trsv.ChangesCommited += new EventHandler(ResourceStatusView_ChangesCommited);
			}		

		}

	}
}
