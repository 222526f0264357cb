using System.Windows.Forms;
using Crownwood.DotNetMagic.Common;
using Unity.WidgitLibrary;

namespace Unity.TimeboxerApp.GUI.Wizard
{
    /// <summary>Shows or closes the progress form, run on the wizard's thread.</summary>
    public delegate void ChangeProgressFormStateHandler();

    /// <summary>
    /// Shows how far the wizard has got creating the project: what it is doing and a bar up to
    /// <see cref="Maximum"/> steps. The work runs on the same thread, so each change is painted at once.
    /// </summary>
    public class FormNewProjectCreationProgress : FormBase
    {
        private System.ComponentModel.IContainer components = new System.ComponentModel.Container();
        private Unity.WidgitLibrary.LabelBase lblProgress;
        private System.Windows.Forms.ProgressBar pbProgress;

        public FormNewProjectCreationProgress(VisualStyle style)
        {
            InitializeComponent();
            Style = style;
        }

        public int Maximum
        {
            get { return pbProgress.Maximum; }
            set { pbProgress.Maximum = value; }
        }

        public int ProgressValue
        {
            get { return pbProgress.Value; }
            // The bar throws ArgumentOutOfRangeException for a value above Maximum, so Maximum is
            // set before any step. Refresh paints at once, because the busy UI thread would not
            // repaint on its own.
            set { pbProgress.Value = value; Refresh(); }
        }

        public string ProgressText
        {
            get { return lblProgress.Text; }
            set { lblProgress.Text = value; Refresh(); }
        }

        protected override void Dispose(bool disposing)
        {
            // The label was created with this container, so disposing the container disposes the
            // label.
            if (disposing)
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lblProgress = new Unity.WidgitLibrary.LabelBase(this.components);
            this.pbProgress = new System.Windows.Forms.ProgressBar();
            this.SuspendLayout();
            // 
            // lblProgress
            // 
            this.lblProgress.AutoSize = true;
            this.lblProgress.BackColor = System.Drawing.Color.Transparent;
            this.lblProgress.Location = new System.Drawing.Point(12, 12);
            this.lblProgress.Name = "lblProgress";
            // 
            // pbProgress
            // 
            this.pbProgress.Location = new System.Drawing.Point(12, 34);
            this.pbProgress.Name = "pbProgress";
            this.pbProgress.Size = new System.Drawing.Size(336, 20);
            // 
            // FormNewProjectCreationProgress
            // 
            this.ClientSize = new System.Drawing.Size(360, 68);
            this.Controls.Add(this.lblProgress);
            this.Controls.Add(this.pbProgress);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormNewProjectCreationProgress";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Creating Project";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
