using System.Windows.Forms;
using Unity.WidgitLibrary;

namespace Unity.TimeboxerApp.Deployment
{
    /// <summary>
    /// Tells the user the beta programme has ended; the program closes after it.
    /// </summary>
    public class FormBetaExpiryAlert : FormBase
    {
        /// <summary>
        /// This is created with the field, so Dispose needs no null check. The panel and label are
        /// added to it and disposed with it.
        /// </summary>
        private System.ComponentModel.IContainer components = new System.ComponentModel.Container();
        private Unity.WidgitLibrary.PanelBase panelBase1;
        private Unity.WidgitLibrary.LabelBase lblExpired;
        private Unity.WidgitLibrary.ButtonBase cmdOk;

        public FormBetaExpiryAlert()
        {
            InitializeComponent();
            // The date uses the current culture's long date format.
            lblExpired.Text = "This beta version of Timebox Manager expired on "
                + BetaProgrammeManager.BetaExpiryDate.ToLongDateString()
                + ".\r\n\r\nThank you for taking part in the beta programme. Please install the released version.";
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// cmdOk's DialogResult closes a modal ShowDialog with OK, and AcceptButton makes Enter
        /// press it.
        /// </summary>
        private void InitializeComponent()
        {
            this.panelBase1 = new Unity.WidgitLibrary.PanelBase(this.components);
            this.lblExpired = new Unity.WidgitLibrary.LabelBase(this.components);
            this.cmdOk = new Unity.WidgitLibrary.ButtonBase();
            this.SuspendLayout();
            // 
            // panelBase1
            // 
            this.panelBase1.BackColor = System.Drawing.Color.White;
            this.panelBase1.BackgroundImage = global::Unity.TimeboxerApp.Properties.Resources.tbSplashBeta;
            this.panelBase1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.panelBase1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelBase1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelBase1.Name = "panelBase1";
            this.panelBase1.Size = new System.Drawing.Size(424, 100);
            // 
            // lblExpired
            // 
            this.lblExpired.BackColor = System.Drawing.Color.Transparent;
            this.lblExpired.Location = new System.Drawing.Point(19, 112);
            this.lblExpired.Name = "lblExpired";
            this.lblExpired.Size = new System.Drawing.Size(386, 75);
            // 
            // cmdOk
            // 
            this.cmdOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.cmdOk.Location = new System.Drawing.Point(330, 192);
            this.cmdOk.Name = "cmdOk";
            this.cmdOk.Size = new System.Drawing.Size(75, 23);
            this.cmdOk.Text = "OK";
            // 
            // FormBetaExpiryAlert
            // 
            this.AcceptButton = this.cmdOk;
            this.ClientSize = new System.Drawing.Size(424, 227);
            this.Controls.Add(this.panelBase1);
            this.Controls.Add(this.lblExpired);
            this.Controls.Add(this.cmdOk);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormBetaExpiryAlert";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Beta Programme Ended";
            this.ResumeLayout(false);
        }
    }
}
