/*
 * Context menu for a timebox hierarchy that offers these actions: add a composite or leaf child,
 * delete, set working days, and open two reports. Before the menu opens, the caller must call
 * Initialise with the hierarchy controller and display state, and set Timebox to the selected item
 * or null. The click handlers read these fields to forward work to the controller or to show modal
 * dialogs. Menu_Opened enables items according to the selected timebox's type and status.
 */
using Unity.TimeboxerApp.GUI.Dialog;
using Unity.TimeboxerApp.GUI.Reporting;
using Unity.TimeboxerCore;
using Unity.TimeboxerCore.DTO;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Unity.TimeboxerApp.GUI;

namespace Unity.TimeboxerApp.GUI.Menu
{
	public class TimeboxMenu : System.Windows.Forms.ContextMenuStrip
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ToolStripMenuItem addTimeboxToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem removeTimeboxToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem compsiteTimeboxToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem leafTimeboxToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripMenuItem setWorkingDaysToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem reportingToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem postTbReportToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem tbStatusToolStripMenuItem;

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.addTimeboxToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.compsiteTimeboxToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.leafTimeboxToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.removeTimeboxToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.setWorkingDaysToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.reportingToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.tbStatusToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.postTbReportToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.SuspendLayout();
			//
			//addTimeboxToolStripMenuItem
			//
			this.addTimeboxToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.compsiteTimeboxToolStripMenuItem,
				this.leafTimeboxToolStripMenuItem
			});
			this.addTimeboxToolStripMenuItem.Name = "addTimeboxToolStripMenuItem";
			this.addTimeboxToolStripMenuItem.Size = new System.Drawing.Size(213, 22);
			this.addTimeboxToolStripMenuItem.Text = "&Add";
			//
			//compsiteTimeboxToolStripMenuItem
			//
			this.compsiteTimeboxToolStripMenuItem.Name = "compsiteTimeboxToolStripMenuItem";
			this.compsiteTimeboxToolStripMenuItem.Size = new System.Drawing.Size(178, 22);
			this.compsiteTimeboxToolStripMenuItem.Text = "&Composite Timebox";
			this.compsiteTimeboxToolStripMenuItem.Click += new System.EventHandler(this.compsiteTimeboxToolStripMenuItem_Click);
			//
			//leafTimeboxToolStripMenuItem
			//
			this.leafTimeboxToolStripMenuItem.Name = "leafTimeboxToolStripMenuItem";
			this.leafTimeboxToolStripMenuItem.Size = new System.Drawing.Size(178, 22);
			this.leafTimeboxToolStripMenuItem.Text = "&Timebox";
			this.leafTimeboxToolStripMenuItem.Click += new System.EventHandler(this.leafTimeboxToolStripMenuItem_Click);
			//
			//removeTimeboxToolStripMenuItem
			//
			this.removeTimeboxToolStripMenuItem.Name = "removeTimeboxToolStripMenuItem";
			this.removeTimeboxToolStripMenuItem.Size = new System.Drawing.Size(213, 22);
			this.removeTimeboxToolStripMenuItem.Text = "&Delete";
			this.removeTimeboxToolStripMenuItem.Click += new System.EventHandler(this.removeTimeboxToolStripMenuItem_Click);
			//
			//toolStripSeparator1
			//
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(210, 6);
			//
			//setWorkingDaysToolStripMenuItem
			//
			this.setWorkingDaysToolStripMenuItem.Name = "setWorkingDaysToolStripMenuItem";
			this.setWorkingDaysToolStripMenuItem.Size = new System.Drawing.Size(213, 22);
			this.setWorkingDaysToolStripMenuItem.Text = "Set Timebox Working Days";
			this.setWorkingDaysToolStripMenuItem.Click += new System.EventHandler(this.setWorkingDaysToolStripMenuItem_Click);
			//
			//reportingToolStripMenuItem
			//
			this.reportingToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.tbStatusToolStripMenuItem,
				this.postTbReportToolStripMenuItem
			});
			this.reportingToolStripMenuItem.Name = "reportingToolStripMenuItem";
			this.reportingToolStripMenuItem.Size = new System.Drawing.Size(213, 22);
			this.reportingToolStripMenuItem.Text = "&Reporting";
			//
			//tbStatusToolStripMenuItem
			//
			this.tbStatusToolStripMenuItem.Name = "tbStatusToolStripMenuItem";
			this.tbStatusToolStripMenuItem.Size = new System.Drawing.Size(195, 22);
			this.tbStatusToolStripMenuItem.Text = "Timebox &Status Report";
			this.tbStatusToolStripMenuItem.Click += new System.EventHandler(this.tbStatusToolStripMenuItem_Click);
			//
			//postTbReportToolStripMenuItem
			//
			this.postTbReportToolStripMenuItem.Name = "postTbReportToolStripMenuItem";
			this.postTbReportToolStripMenuItem.Size = new System.Drawing.Size(195, 22);
			this.postTbReportToolStripMenuItem.Text = "&Post-Timebox Report";
			this.postTbReportToolStripMenuItem.Click += new System.EventHandler(this.postTbReportToolStripMenuItem_Click);
			//
			//TimeboxMenu
			//
			this.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.addTimeboxToolStripMenuItem,
				this.removeTimeboxToolStripMenuItem,
				this.toolStripSeparator1,
				this.setWorkingDaysToolStripMenuItem,
				this.reportingToolStripMenuItem
			});
			this.Size = new System.Drawing.Size(214, 98);
			this.Opened += new System.EventHandler(this.Menu_Opened);
			this.ResumeLayout(false);
		}

		public event TimeboxerMenuEventHandler Rename;
		/// <summary>
		/// Write-only selection. Null means nothing is selected, and every handler and Menu_Opened
		/// branch on it.
		/// </summary>
		public TimeboxDTO Timebox {
			set { _timebox = value; }
		}

		public TimeboxMenu()
		{
			InitializeComponent();
			// Only this constructor subscribes the empty handler, so Rename always has at least
			// one subscriber on instances built here.
			this.Rename += new TimeboxerMenuEventHandler(this.TimeboxMenu_Rename);

		}

		private void TimeboxMenu_Rename(object sender, TimeboxerMenuEventArgs e)
		{
		}

		public TimeboxMenu(System.ComponentModel.IContainer container)
		{
			// Adding to the container first lets the container dispose this menu along with its
			// other components.
			container.Add(this);
			InitializeComponent();
		}

		private TimeboxDTO _timebox;
		private TimeboxerDisplayState _displayState;
		private TimeboxHierarchyController _thc;

		public void Initialise(TimeboxHierarchyController thc, TimeboxerDisplayState displayState)
		{
			_thc = thc;
			_displayState = displayState;
		}

		private void removeTimeboxToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// Reads _timebox without a null check. Menu_Opened disables Delete when there is no
			// selection or the selection is a project.
			_thc.DeleteTimebox(_timebox.Id);
		}

		private void compsiteTimeboxToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// With no selection the parent id stays 0. Otherwise the new timebox is created under
			// the selected one's id.
			int parentId = 0;
			if ((_timebox != null)) {
				parentId = _timebox.Id;
			}
			_thc.CreateNewTimebox(TimeboxType.COMPOSITE, parentId);
		}

		private void leafTimeboxToolStripMenuItem_Click(object sender, EventArgs e)
		{
			int parentId = 0;
			if ((_timebox != null)) {
				parentId = _timebox.Id;
			}
			_thc.CreateNewTimebox(TimeboxType.LEAF, parentId);
		}

		private void setWorkingDaysToolStripMenuItem_Click(object sender, EventArgs e)
		{
			ShowTimeboxWorkingDaysDialog();
		}

		/// <summary>
		/// Item states by selection: null allows only Add; a project allows Add and Reporting; a
		/// composite also allows Delete; any other type enables every item. The project test runs
		/// first, so a type assignable to both is treated as a project.
		/// </summary>
		private void Menu_Opened(object sender, EventArgs e)
		{
			if ((_timebox == null)) {
				removeTimeboxToolStripMenuItem.Enabled = false;
				addTimeboxToolStripMenuItem.Enabled = true;
				setWorkingDaysToolStripMenuItem.Enabled = false;
				reportingToolStripMenuItem.Enabled = false;
			} else {
				if (typeof(ProjectDTO).IsAssignableFrom(_timebox.GetType())) {
					removeTimeboxToolStripMenuItem.Enabled = false;
					addTimeboxToolStripMenuItem.Enabled = true;
					setWorkingDaysToolStripMenuItem.Enabled = false;
					reportingToolStripMenuItem.Enabled = true;
				} else {
					if (typeof(CompositeTimeboxDTO).IsAssignableFrom(_timebox.GetType())) {
						removeTimeboxToolStripMenuItem.Enabled = true;
						addTimeboxToolStripMenuItem.Enabled = true;
						setWorkingDaysToolStripMenuItem.Enabled = false;
						reportingToolStripMenuItem.Enabled = true;
					} else {
						removeTimeboxToolStripMenuItem.Enabled = true;
						addTimeboxToolStripMenuItem.Enabled = true;
						setWorkingDaysToolStripMenuItem.Enabled = true;
						reportingToolStripMenuItem.Enabled = true;
					}
				}
			}
			// Post-Timebox Report is enabled only for a closed timebox or no selection. With no
			// selection the Reporting parent is already disabled, so the item cannot be reached.
			if (((_timebox != null) && (_timebox.Status != TimeboxStatus.CLOSED))) {
				postTbReportToolStripMenuItem.Enabled = false;
			} else {
				postTbReportToolStripMenuItem.Enabled = true;
			}
		}

		private void ShowTimeboxWorkingDaysDialog()
		{
			if ((_timebox == null)) {
				return;
			}
			Unity.TimeboxerApp.GUI.Dialog.SetTimeboxWorkingDaysDialog dlg = new Unity.TimeboxerApp.GUI.Dialog.SetTimeboxWorkingDaysDialog((TimeboxerModel)_thc.GetModel(), _timebox.Id);
			dlg.Style = _displayState.DisplayStyle;
			dlg.ShowDialog();
			// Runs after the modal dialog closes, whatever its result, so model observers always
			// see a state change.
			_thc.GetModel().NotifyChanged(Unity.MVC.ModelChangeType.StateChange);
		}

		private void postTbReportToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// Uses the model from the controller's MDI form rather than _thc.GetModel().
			Unity.TimeboxerApp.GUI.Reporting.FormPostTimeboxReport form = new Unity.TimeboxerApp.GUI.Reporting.FormPostTimeboxReport(_displayState.DisplayStyle, _timebox.Id, _thc.MdiForm.Model);
			form.ShowDialog();
		}

		private void tbStatusToolStripMenuItem_Click(object sender, EventArgs e)
		{
			Unity.TimeboxerApp.GUI.Reporting.FormTimeboxStatusReport form = new Unity.TimeboxerApp.GUI.Reporting.FormTimeboxStatusReport(_displayState.DisplayStyle, _timebox.Id, _thc.MdiForm.Model);
			form.ShowDialog();
		}
	}
}
