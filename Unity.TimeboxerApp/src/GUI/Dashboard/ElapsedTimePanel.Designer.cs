namespace Unity.TimeboxerApp.GUI.Dashboard
{
    partial class ElapsedTimePanel
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ElapsedTimePanel));
            this.gbElapsed = new Unity.WidgitLibrary.GroupBoxBase(this.components);
            this.lblStatus = new Unity.WidgitLibrary.LabelBase(this.components);
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.pbStatus = new Unity.TimeboxerApp.GUI.CustomComponents.TimeboxLogoPictureBox(this.components);
            this.pieElapsed = new PieChartComponent();
            this.gbElapsed.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbStatus)).BeginInit();
            this.SuspendLayout();
            // 
            // gbElapsed
            // 
            this.gbElapsed.Controls.Add(this.lblStatus);
            this.gbElapsed.Controls.Add(this.pbStatus);
            this.gbElapsed.Controls.Add(this.pieElapsed);
            this.gbElapsed.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbElapsed.ForeColor = System.Drawing.Color.Purple;
            this.gbElapsed.Location = new System.Drawing.Point(3, 3);
            this.gbElapsed.Name = "gbElapsed";
            this.gbElapsed.Size = new System.Drawing.Size(194, 114);
            this.gbElapsed.TabIndex = 0;
            this.gbElapsed.TabStop = false;
            this.gbElapsed.Text = "Progress";
            // 
            // lblStatus
            // 
            this.lblStatus.BackColor = System.Drawing.SystemColors.Window;
            this.lblStatus.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblStatus.ForeColor = System.Drawing.Color.Purple;
            this.lblStatus.Location = new System.Drawing.Point(114, 92);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(64, 16);
            this.lblStatus.TabIndex = 2;
            this.lblStatus.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // toolTip
            // 
            this.toolTip.AutoPopDelay = 10000;
            this.toolTip.InitialDelay = 500;
            this.toolTip.IsBalloon = true;
            this.toolTip.ReshowDelay = 100;
            this.toolTip.ShowAlways = true;
            // 
            // pbStatus
            // 
            this.pbStatus.Alert = false;
            this.pbStatus.Image = ((System.Drawing.Image)(resources.GetObject("pbStatus.Image")));
            this.pbStatus.Location = new System.Drawing.Point(114, 19);
            this.pbStatus.Name = "pbStatus";
            this.pbStatus.Size = new System.Drawing.Size(62, 62);
            this.pbStatus.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pbStatus.TabIndex = 1;
            this.pbStatus.TabStop = false;
            // 
            // pieElapsed
            // 
            this.pieElapsed.Animate = false;
            this.pieElapsed.Location = new System.Drawing.Point(6, 19);
            this.pieElapsed.Name = "pieElapsed";
            this.pieElapsed.Size = new System.Drawing.Size(102, 89);
            this.pieElapsed.TabIndex = 0;
            // 
            // ElapsedTimePanel
            // 
            this.Controls.Add(this.gbElapsed);
            this.MaximumSize = new System.Drawing.Size(200, 120);
            this.MinimumSize = new System.Drawing.Size(200, 120);
            this.Name = "ElapsedTimePanel";
            this.Padding = new System.Windows.Forms.Padding(3);
            this.Size = new System.Drawing.Size(200, 120);
            this.gbElapsed.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbStatus)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private Unity.WidgitLibrary.GroupBoxBase gbElapsed;
        private PieChartComponent pieElapsed;
        private System.Windows.Forms.ToolTip toolTip;
        private Unity.TimeboxerApp.GUI.CustomComponents.TimeboxLogoPictureBox pbStatus;
        private Unity.WidgitLibrary.LabelBase lblStatus;
    }
}
