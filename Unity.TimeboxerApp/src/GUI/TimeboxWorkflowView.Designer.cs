namespace Unity.TimeboxerApp.GUI
{
    partial class TimeboxWorkflowView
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TimeboxWorkflowView));
            this.ilBoxs = new System.Windows.Forms.ImageList(this.components);
            this.pbSetup = new System.Windows.Forms.PictureBox();
            this.pbClosed = new System.Windows.Forms.PictureBox();
            this.gbWorkflow = new Unity.WidgitLibrary.GroupBoxBase(this.components);
            this.rbClosed = new Unity.WidgitLibrary.RadioButtonBase(this.components);
            this.rbLive = new Unity.WidgitLibrary.RadioButtonBase(this.components);
            this.rbSetup = new Unity.WidgitLibrary.RadioButtonBase(this.components);
            this.pbLive = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pbSetup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbClosed)).BeginInit();
            this.gbWorkflow.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbLive)).BeginInit();
            this.SuspendLayout();
            // 
            // ilBoxs
            // 
            this.ilBoxs.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilBoxs.ImageStream")));
            this.ilBoxs.TransparentColor = System.Drawing.Color.White;
            this.ilBoxs.Images.SetKeyName(0, "LogoGrey3d.bmp");
            this.ilBoxs.Images.SetKeyName(1, "LogoAmber2d.bmp");
            this.ilBoxs.Images.SetKeyName(2, "LogoAmber3d.bmp");
            this.ilBoxs.Images.SetKeyName(3, "LogoGreen2d.bmp");
            this.ilBoxs.Images.SetKeyName(4, "LogoGreen3d.bmp");
            this.ilBoxs.Images.SetKeyName(5, "LogoGrey2d.bmp");
            // 
            // pbSetup
            // 
            this.pbSetup.BackColor = System.Drawing.Color.White;
            this.pbSetup.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pbSetup.InitialImage = null;
            this.pbSetup.Location = new System.Drawing.Point(8, 19);
            this.pbSetup.Name = "pbSetup";
            this.pbSetup.Size = new System.Drawing.Size(22, 22);
            this.pbSetup.TabIndex = 7;
            this.pbSetup.TabStop = false;
            // 
            // pbClosed
            // 
            this.pbClosed.BackColor = System.Drawing.Color.White;
            this.pbClosed.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pbClosed.InitialImage = null;
            this.pbClosed.Location = new System.Drawing.Point(8, 71);
            this.pbClosed.Name = "pbClosed";
            this.pbClosed.Size = new System.Drawing.Size(22, 22);
            this.pbClosed.TabIndex = 9;
            this.pbClosed.TabStop = false;
            // 
            // gbWorkflow
            // 
            this.gbWorkflow.BackColor = System.Drawing.Color.Transparent;
            this.gbWorkflow.Controls.Add(this.rbClosed);
            this.gbWorkflow.Controls.Add(this.rbLive);
            this.gbWorkflow.Controls.Add(this.rbSetup);
            this.gbWorkflow.Controls.Add(this.pbLive);
            this.gbWorkflow.Controls.Add(this.pbClosed);
            this.gbWorkflow.Controls.Add(this.pbSetup);
            this.gbWorkflow.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbWorkflow.ForeColor = System.Drawing.Color.Purple;
            this.gbWorkflow.Location = new System.Drawing.Point(0, 0);
            this.gbWorkflow.Name = "gbWorkflow";
            this.gbWorkflow.Size = new System.Drawing.Size(97, 100);
            this.gbWorkflow.TabIndex = 10;
            this.gbWorkflow.TabStop = false;
            this.gbWorkflow.Text = "Workflow";
            // 
            // rbClosed
            // 
            this.rbClosed.AutoSize = true;
            this.rbClosed.Location = new System.Drawing.Point(35, 74);
            this.rbClosed.Name = "rbClosed";
            this.rbClosed.Size = new System.Drawing.Size(57, 17);
            this.rbClosed.TabIndex = 12;
            this.rbClosed.TabStop = true;
            this.rbClosed.Text = "Closed";
            this.rbClosed.UseVisualStyleBackColor = true;
            this.rbClosed.CheckedChanged += new System.EventHandler(this.CheckedChanged);
            // 
            // rbLive
            // 
            this.rbLive.AutoSize = true;
            this.rbLive.Location = new System.Drawing.Point(35, 48);
            this.rbLive.Name = "rbLive";
            this.rbLive.Size = new System.Drawing.Size(45, 17);
            this.rbLive.TabIndex = 11;
            this.rbLive.TabStop = true;
            this.rbLive.Text = "Live";
            this.rbLive.UseVisualStyleBackColor = true;
            this.rbLive.CheckedChanged += new System.EventHandler(this.CheckedChanged);
            // 
            // rbSetup
            // 
            this.rbSetup.AutoSize = true;
            this.rbSetup.Location = new System.Drawing.Point(35, 22);
            this.rbSetup.Name = "rbSetup";
            this.rbSetup.Size = new System.Drawing.Size(53, 17);
            this.rbSetup.TabIndex = 10;
            this.rbSetup.TabStop = true;
            this.rbSetup.Text = "Setup";
            this.rbSetup.UseVisualStyleBackColor = true;
            this.rbSetup.CheckedChanged += new System.EventHandler(this.CheckedChanged);
            // 
            // pbLive
            // 
            this.pbLive.BackColor = System.Drawing.Color.White;
            this.pbLive.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pbLive.InitialImage = null;
            this.pbLive.Location = new System.Drawing.Point(8, 45);
            this.pbLive.Name = "pbLive";
            this.pbLive.Size = new System.Drawing.Size(22, 22);
            this.pbLive.TabIndex = 8;
            this.pbLive.TabStop = false;
            // 
            // TimeboxWorkflowView
            // 
            this.Controls.Add(this.gbWorkflow);
            this.Name = "TimeboxWorkflowView";
            this.Size = new System.Drawing.Size(97, 100);
            ((System.ComponentModel.ISupportInitialize)(this.pbSetup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbClosed)).EndInit();
            this.gbWorkflow.ResumeLayout(false);
            this.gbWorkflow.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbLive)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.ImageList ilBoxs;
        private System.Windows.Forms.PictureBox pbSetup;
        private System.Windows.Forms.PictureBox pbClosed;
        private Unity.WidgitLibrary.GroupBoxBase gbWorkflow;
        private System.Windows.Forms.PictureBox pbLive;
        private Unity.WidgitLibrary.RadioButtonBase rbClosed;
        private Unity.WidgitLibrary.RadioButtonBase rbLive;
        private Unity.WidgitLibrary.RadioButtonBase rbSetup;
    }
}
