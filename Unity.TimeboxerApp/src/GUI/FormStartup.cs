/*
 * Builds a startup screen with shortcuts for creating or opening a project and up to four
 * recent-file entries read from the saved settings. Clicks are forwarded to the main window's
 * handlers, and the form observes the main window's display state so it restyles and repaints when
 * that state changes.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Unity.TimeboxerApp.GUI.Menu;
using Unity.TimeboxerApp.Properties;
using Unity.WidgitLibrary;

namespace Unity.TimeboxerApp.GUI
{
    public partial class FormStartup : FormBase, IDisplayStateObserver
    {

        public FormStartup(MDIMain mdiMain)
        {
            _useGradientBackground = false;
            InitializeComponent();

            panelBase1.BackColor = Color.FromArgb(228, 255, 255);
            _mdiMain = mdiMain;
            // Attaching registers this form as an observer of the shared display state, which is
            // how UpdateDisplayState gets called later.
            _mdiMain.DisplayState.Attach(this);
            PerformLayout();
            // The shortcut pictures reuse the main window's toolbar images so both show the same
            // icons.
            pbNewProject.Image = _mdiMain.newToolStripButton.Image;
            pbOpenProject.Image = _mdiMain.openToolStripButton.Image;
            // Each slot is shown only when the list is long enough: with 2 recent files,
            // pbExisting1 and pbExisting2 are visible while 3 and 4 stay hidden.
            pbExisting4.Visible = Settings.Default.RecentFiles.Count > 3;
            pbExisting3.Visible = Settings.Default.RecentFiles.Count > 2;
            pbExisting2.Visible = Settings.Default.RecentFiles.Count > 1;
            pbExisting1.Visible = Settings.Default.RecentFiles.Count > 0;
            if (Settings.Default.RecentFiles.Count > 3) { 
                // The label shows only the file name, while Tag keeps the full path for the click
                // handler and the tooltip shows that path.
                lblExisting4.Text = new FileInfo(Settings.Default.RecentFiles[3]).Name;
                lblExisting4.Tag = Settings.Default.RecentFiles[3];
                ttExistingFile.SetToolTip(lblExisting4, lblExisting4.Tag.ToString());
            }
            if (Settings.Default.RecentFiles.Count > 2) {

                lblExisting3.Text = new FileInfo(Settings.Default.RecentFiles[2]).Name;
                lblExisting3.Tag = Settings.Default.RecentFiles[2];
                ttExistingFile.SetToolTip(lblExisting3, lblExisting3.Tag.ToString());
            }
            if (Settings.Default.RecentFiles.Count > 1) {
                lblExisting2.Text = new FileInfo(Settings.Default.RecentFiles[1]).Name;
                lblExisting2.Tag = Settings.Default.RecentFiles[1];
                ttExistingFile.SetToolTip(lblExisting2, lblExisting2.Tag.ToString());
            }
            if (Settings.Default.RecentFiles.Count > 0) { 
                lblExisting1.Text = new FileInfo(Settings.Default.RecentFiles[0]).Name;
                lblExisting1.Tag = Settings.Default.RecentFiles[0];
                ttExistingFile.SetToolTip(lblExisting1, lblExisting1.Tag.ToString());
            }
        }

        #region Implementation of IDisplayStateObserver
        public void UpdateDisplayState()
        {
            // Only a display-style change copies the new style onto the form; any other change
            // just repaints.
            if (_mdiMain.DisplayState.LastChangedEntity == TimeboxerDisplayState.ChangedEntity.DISPLAY_STYLE)
            {
                Style = _mdiMain.DisplayState.DisplayStyle;
            }
            Refresh();
        }
        #endregion

        private void lblNewProject_Click(object sender, EventArgs e)
        {
            _mdiMain.NewProject(sender, e);
        }

        private void lblOpenProject_Click(object sender, EventArgs e)
        {
            _mdiMain.OpenFile(sender, e);
        }

        private void lblExisting_Click(object sender, EventArgs e)
        {
            // Shared by the recent-file labels: the full path stored in the clicked label's Tag is
            // handed to the main window to open.
            _mdiMain.RecentItemClicked(new RecentItemsEventArgs(((LabelBase)sender).Tag.ToString()));
        }
    }
}
