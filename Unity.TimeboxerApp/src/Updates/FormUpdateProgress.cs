using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Windows.Forms;
using Unity.TimeboxerApp.GUI;
using Unity.WidgitLibrary;

namespace Unity.TimeboxerApp.Updates
{
    /// <summary>
    /// Downloads the installer of a newer version to the temp folder, showing its progress, and
    /// starts it.
    /// </summary>
    public class FormUpdateProgress : FormBase
    {
        /// <summary>
        /// Matches RunUpdateProcess so Invoke can marshal the call with both arguments.
        /// </summary>
        private delegate void RunUpdateProcessHandler(string installerUri, Version remoteVersion);

        private MDIMain _mdiMain;
        private WebClient _client;
        private string _installerPath;
        private Unity.WidgitLibrary.LabelBase lblStatus;
        private System.Windows.Forms.ProgressBar pbDownload;
        private Unity.WidgitLibrary.ButtonBase cmdCancel;
        private System.ComponentModel.IContainer components = new System.ComponentModel.Container();

        public FormUpdateProgress(MDIMain mdiMain)
        {
            _mdiMain = mdiMain;
            InitializeComponent();
            Style = mdiMain.DisplayState.DisplayStyle;
        }

        /// <summary>
        /// Called from the update check's thread: runs the download on this form's thread.
        /// </summary>
        internal void InvokeRunUpdateProcess(string installerUri, Version remoteVersion)
        {
            // Invoke blocks the calling thread until RunUpdateProcess returns. The download itself
            // then continues asynchronously.
            Invoke(new RunUpdateProcessHandler(RunUpdateProcess), installerUri, remoteVersion);
        }

        private void RunUpdateProcess(string installerUri, Version remoteVersion)
        {
            Uri uri = new Uri(installerUri);
            // The file keeps the name from the URI's path, so a same-named file in the temp folder
            // is overwritten.
            _installerPath = Path.Combine(Path.GetTempPath(), Path.GetFileName(uri.LocalPath));
            // The localised text receives the remote version as its only format argument.
            lblStatus.Text = String.Format(MessageLoader.GetControlLabel(this, "Downloading"), remoteVersion);
            pbDownload.Value = 0;
            Show();
            _client = new WebClient();
            _client.DownloadProgressChanged += new DownloadProgressChangedEventHandler(client_DownloadProgressChanged);
            _client.DownloadFileCompleted += new AsyncCompletedEventHandler(client_DownloadFileCompleted);
            // This returns at once. Because the WebClient was created on this form's thread, the
            // progress and completion events are raised on it too.
            _client.DownloadFileAsync(uri, _installerPath);
        }

        private void client_DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            // ProgressPercentage runs from 0 to 100, which is the bar's default range, so it is
            // assigned unchanged.
            pbDownload.Value = e.ProgressPercentage;
        }

        private void client_DownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
        {
            // The form hides on every outcome: cancelled, failed or finished.
            Hide();
            _client.Dispose();
            if (e.Cancelled)
                return;
            if (e.Error != null)
            {
                MessageBox.Show(_mdiMain, String.Format(MessageLoader.GetMsgBoxText(this, "DownloadFailed"), e.Error.Message),
                    MessageLoader.GetMsgBoxTitle(this, "DownloadFailed"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // Starts the downloaded installer through the shell. This form stays hidden.
            Process.Start(_installerPath);
        }

        private void cmdCancel_Click(object sender, EventArgs e)
        {
            // Cancelling raises DownloadFileCompleted with Cancelled set, which hides the form
            // without a message.
            _client.CancelAsync();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lblStatus = new Unity.WidgitLibrary.LabelBase(this.components);
            this.pbDownload = new System.Windows.Forms.ProgressBar();
            this.cmdCancel = new Unity.WidgitLibrary.ButtonBase();
            this.SuspendLayout();
            // 
            // lblStatus
            // 
            this.lblStatus.AutoSize = true;
            this.lblStatus.BackColor = System.Drawing.Color.Transparent;
            this.lblStatus.Location = new System.Drawing.Point(12, 12);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(200, 13);
            // 
            // pbDownload
            // 
            this.pbDownload.Location = new System.Drawing.Point(12, 34);
            this.pbDownload.Name = "pbDownload";
            this.pbDownload.Size = new System.Drawing.Size(336, 20);
            // 
            // cmdCancel
            // 
            this.cmdCancel.Location = new System.Drawing.Point(273, 64);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new System.Drawing.Size(75, 23);
            this.cmdCancel.Text = "Cancel";
            this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
            // 
            // FormUpdateProgress
            // 
            this.ClientSize = new System.Drawing.Size(360, 97);
            this.Controls.Add(this.lblStatus);
            this.Controls.Add(this.pbDownload);
            this.Controls.Add(this.cmdCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormUpdateProgress";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Timebox Manager Update";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
