/*
 * Shows one composite timebox as a details group, a top-docked splitter and a fill-docked tab
 * control with pages for child timeboxes, tasks and resources. The full constructor builds the
 * layout first and then places a child view on each page, all built for the same timebox id. The
 * timeboxes and resources views get their own controllers created from the MDI window, while the
 * tasks view shares the controller passed in. Display-state updates restyle the tabs only when the
 * display style changed, then pass on to the base view.
 */
using System;
using System.Windows.Forms;
using Crownwood.DotNetMagic.Controls;
using Unity.WidgitLibrary;
using Unity.TimeboxerCore;
using TabPage = Crownwood.DotNetMagic.Controls.TabPage;

namespace Unity.TimeboxerApp.GUI
{
	/// <summary>
	/// Summary description for CompositeTimeboxView.
	/// </summary>
	public class CompositeTimeboxView : TimeboxView
	{
		private System.Windows.Forms.Splitter splitter1;
		
		private int _timeboxId;
		private TabControlBase tabCtrl;
		private TabPage tpTimeboxes;
		private TabPage tpTasks;
		private TabPage tpResources;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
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
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.tabCtrl = new Unity.WidgitLibrary.TabControlBase(this.components);
			this.tpTimeboxes = new Crownwood.DotNetMagic.Controls.TabPage();
			this.tpTasks = new Crownwood.DotNetMagic.Controls.TabPage();
			this.tpResources = new Crownwood.DotNetMagic.Controls.TabPage();
			this.tabCtrl.SuspendLayout();
			this.tpTimeboxes.SuspendLayout();
			this.SuspendLayout();
			// 
			// gpTimeboxDetails
			// 
			this.gpTimeboxDetails.Size = new System.Drawing.Size(592, 88);
			this.gpTimeboxDetails.Text = "Composite Timebox";
			// 
			// splitter1
			// 
			this.splitter1.Dock = System.Windows.Forms.DockStyle.Top;
			this.splitter1.Location = new System.Drawing.Point(5, 93);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(592, 3);
			this.splitter1.TabIndex = 1;
			this.splitter1.TabStop = false;
			// 
			// tabCtrl
			// 
			this.tabCtrl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabCtrl.Location = new System.Drawing.Point(5, 96);
			this.tabCtrl.Name = "tabCtrl";
			this.tabCtrl.OfficeDockSides = false;
			this.tabCtrl.SelectedIndex = 0;
			this.tabCtrl.ShowDropSelect = false;
			this.tabCtrl.Size = new System.Drawing.Size(592, 341);
			this.tabCtrl.TabIndex = 2;
			this.tabCtrl.TabPages.AddRange(new Crownwood.DotNetMagic.Controls.TabPage[] {
																							this.tpTimeboxes,
																							this.tpTasks,
																							this.tpResources});
			this.tabCtrl.TextTips = true;
			// 
			// tpTimeboxes
			// 
			this.tpTimeboxes.InactiveBackColor = System.Drawing.Color.Empty;
			this.tpTimeboxes.InactiveTextBackColor = System.Drawing.Color.Empty;
			this.tpTimeboxes.InactiveTextColor = System.Drawing.Color.Empty;
			this.tpTimeboxes.Location = new System.Drawing.Point(1, 1);
			this.tpTimeboxes.Name = "tpTimeboxes";
			this.tpTimeboxes.SelectBackColor = System.Drawing.Color.Empty;
			this.tpTimeboxes.SelectTextBackColor = System.Drawing.Color.Empty;
			this.tpTimeboxes.SelectTextColor = System.Drawing.Color.Empty;
			this.tpTimeboxes.Size = new System.Drawing.Size(590, 316);
			this.tpTimeboxes.TabIndex = 4;
			this.tpTimeboxes.Title = "Timeboxes";
			this.tpTimeboxes.ToolTip = "Page";
			// 
			// tpTasks
			// 
			this.tpTasks.InactiveBackColor = System.Drawing.Color.Empty;
			this.tpTasks.InactiveTextBackColor = System.Drawing.Color.Empty;
			this.tpTasks.InactiveTextColor = System.Drawing.Color.Empty;
			this.tpTasks.Location = new System.Drawing.Point(1, 1);
			this.tpTasks.Name = "tpTasks";
			this.tpTasks.SelectBackColor = System.Drawing.Color.Empty;
			this.tpTasks.Selected = false;
			this.tpTasks.SelectTextBackColor = System.Drawing.Color.Empty;
			this.tpTasks.SelectTextColor = System.Drawing.Color.Empty;
			this.tpTasks.Size = new System.Drawing.Size(590, 316);
			this.tpTasks.TabIndex = 5;
			this.tpTasks.Title = "Tasks";
			this.tpTasks.ToolTip = "Assigned Tasks";
			// 
			// tpResources
			// 
			this.tpResources.InactiveBackColor = System.Drawing.Color.Empty;
			this.tpResources.InactiveTextBackColor = System.Drawing.Color.Empty;
			this.tpResources.InactiveTextColor = System.Drawing.Color.Empty;
			this.tpResources.Location = new System.Drawing.Point(1, 1);
			this.tpResources.Name = "tpResources";
			this.tpResources.SelectBackColor = System.Drawing.Color.Empty;
			this.tpResources.Selected = false;
			this.tpResources.SelectTextBackColor = System.Drawing.Color.Empty;
			this.tpResources.SelectTextColor = System.Drawing.Color.Empty;
			this.tpResources.Size = new System.Drawing.Size(590, 316);
			this.tpResources.TabIndex = 6;
			this.tpResources.Title = "Resources";
			this.tpResources.ToolTip = "Assigned Resources";
			// 
			// CompositeTimeboxView
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.Controls.Add(this.tabCtrl);
			this.Controls.Add(this.splitter1);
			this.Name = "CompositeTimeboxView";
			this.Size = new System.Drawing.Size(602, 442);
			this.Controls.SetChildIndex(this.gpTimeboxDetails, 0);
			this.Controls.SetChildIndex(this.splitter1, 0);
			this.Controls.SetChildIndex(this.tabCtrl, 0);
			this.tabCtrl.ResumeLayout(false);
			this.tpTimeboxes.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		public CompositeTimeboxView(TimeboxerModel model, TimeboxController controller, MDIMain mdiMain, 
			TimeboxerDisplayState displayState, int timeboxId) : base(model, controller, mdiMain, displayState, timeboxId)
		{
			// Must run first, because it creates the tab pages that the child views are added to
			// below.
			InitializeComponent();

			TimeboxHierarchyController thc = new TimeboxHierarchyController(mdiMain);
			ChildTimeboxesView tcv = new ChildTimeboxesView( model, thc, mdiMain, displayState, timeboxId );
			this.tpTimeboxes.Controls.Add(tcv);
			this.tpTimeboxes.Control = tcv;
			AllTasksView tv = new AllTasksView( model, controller, displayState, timeboxId, mdiMain );
			this.tpTasks.Controls.Add( tv );
			this.tpTasks.Control = tv;
			TimeboxResourceController trc = new TimeboxResourceController(mdiMain);
			AllResourcesView av = new AllResourcesView(model, trc, displayState, timeboxId, mdiMain );
			this.tpResources.Controls.Add( av );
			this.tpResources.Control = av;

			_timeboxId = timeboxId;
			this.tabCtrl.Style = displayState.DisplayStyle;
			if (!this.DesignMode)
			{
				this.ModelChanged(Unity.MVC.ModelChangeType.Object);
			}

		}

		/// <summary>
		/// Builds only the layout, with no child views or model, and leaves _timeboxId at 0.
		/// </summary>
		public CompositeTimeboxView()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Returns early if it is called before InitializeComponent has created the tab control.
		/// </summary>
		public override void UpdateDisplayState()
		{
		/* Called by the Model to update the View (via the ModelChanged method) when 
		 * the Model has changed.   The Model will call GetDisplayState() on the View
		 * to retrieve the new display state.
		 */
			if (this.tabCtrl == null)
				return;
			// Of all display-state changes, only a new display style affects this view's own
			// controls.
			if (_displayState.LastChangedEntity == TimeboxerDisplayState.ChangedEntity.DISPLAY_STYLE)
			{
				tabCtrl.Style = _displayState.DisplayStyle;
			}
			base.UpdateDisplayState();
		}
	}
}
