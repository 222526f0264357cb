/*
 * Reuses the composite timebox view for a project. InitializeComponent only adjusts controls that
 * the base view declares: the title label becomes "Name", the group box is relabelled "Project"
 * and shrunk to 71 pixels high, and the objective, start and end fields are hidden. The full
 * constructor hands its collaborators to the base view, while the parameterless one relies on the
 * base's parameterless constructor.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Unity.TimeboxerApp.GUI;
using Unity.TimeboxerApp.GUI.Menu;
using Unity.TimeboxerApp.GUI.CustomComponents;

namespace Unity.TimeboxerApp.GUI {
	public class ProjectView : CompositeTimeboxView {
				
		private System.ComponentModel.IContainer components;

#region constructors
        /// <summary>
        /// Model, controller, main window and display state go straight to the base view, with 0 as
        /// its final argument.
        /// </summary>
        public ProjectView(Unity.TimeboxerCore.TimeboxerModel model, TimeboxController controller, MDIMain mdiMain, TimeboxerDisplayState displayState) : base(model, controller, mdiMain, displayState, 0) {
			InitializeComponent();
		}
		
		/// <summary>
		/// Builds the view without a model or controller, so only the layout changes below take
		/// effect.
		/// </summary>
		public ProjectView() {
			InitializeComponent();
		}
#endregion // constructors
		
		
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if( disposing ) {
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
		private void InitializeComponent ()
		{
			// Layout is suspended on both the group box and the view, so the many size and
			// visibility changes are laid out once at the end.
			this.gpTimeboxDetails.SuspendLayout();
			this.SuspendLayout();
			// 
			// txtTitle
			// 
			this.txtTitle.Size = new System.Drawing.Size(509, 20);
			// 
			// lblTitle
			// 
			this.lblTitle.Size = new System.Drawing.Size(34, 12);
			this.lblTitle.Text = "Name";
			// 
			// lblEnd
			// 
			this.lblEnd.Location = new System.Drawing.Point(6, 161);
			// The date labels and pickers are hidden rather than removed, because they are fields
			// of the base view.
			this.lblEnd.Visible = false;
			// 
			// lblStart
			// 
			this.lblStart.Location = new System.Drawing.Point(403, 161);
			this.lblStart.Visible = false;
			// 
			// lblObjective
			// 
			this.lblObjective.Location = new System.Drawing.Point(6, 136);
			// The objective label and text box are also hidden, leaving only the name field
			// visible in the shortened group box.
			this.lblObjective.Visible = false;
			// 
			// txtObjective
			// 
			this.txtObjective.Location = new System.Drawing.Point(60, 131);
			this.txtObjective.Size = new System.Drawing.Size(509, 20);
			this.txtObjective.Visible = false;
			// 
			// endDatetime
			// 
			this.endDatetime.Location = new System.Drawing.Point(60, 157);
			this.endDatetime.Visible = false;
			// 
			// startDatetime
			// 
			this.startDatetime.Location = new System.Drawing.Point(437, 157);
			this.startDatetime.Visible = false;
			// 
			// gpTimeboxDetails
			// 
			this.gpTimeboxDetails.Size = new System.Drawing.Size(592, 71);
			this.gpTimeboxDetails.Text = "Project";
			// 
			// ProjectView
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.Name = "ProjectView";
			// The group box is resumed before the view, which reverses the order in which the two
			// were suspended.
			this.gpTimeboxDetails.ResumeLayout(false);
			this.gpTimeboxDetails.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion // Component Designer generated code
	}
}
