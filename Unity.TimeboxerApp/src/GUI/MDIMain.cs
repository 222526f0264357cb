using System;
using System.IO;
using System.Windows.Forms;
using Crownwood.DotNetMagic.Common;
using Unity.TimeboxerApp.GUI.Dialog;
using Unity.TimeboxerApp.GUI.Menu;
using Unity.TimeboxerApp.Properties;
using Unity.TimeboxerApp.Updates;
using Unity.TimeboxerCore;
using Unity.TimeboxerCore.DTO;
using Unity.TimeboxerCore.Exceptions;
using Unity.WidgitLibrary;
using ProjectStatus = Unity.TimeboxerCore.TimeboxerModel.ProjectFacade.ProjectStatus;

namespace Unity.TimeboxerApp.GUI
{
    /// <summary>
    /// The main window: owns the model, the display state and the docked views, shows the start
    /// page, and runs the project-file jobs of its menu, toolbar and start page.
    /// </summary>
    public partial class MDIMain : FormBase
    {
        /// <summary>
        /// Created once in the constructor and exposed through Model; the same instance serves
        /// every project opened afterwards.
        /// </summary>
        private TimeboxerModel _model;
        private TimeboxerDisplayState _displayState;
        private LayoutManager _layoutManager;
        private FormStartup _startPage;

        public MDIMain()
        {
            InitializeComponent();
            _displayState = new TimeboxerDisplayState();
            // The dials' cutoffs must be set before the model works out any metrics.
            TimeboxerConfiguration.TimeboxAlertCutoffs = new TimeboxAlertCutoffs(
                Settings.Default.LoadWarningCutoff, Settings.Default.LoadCriticalCutoff,
                Settings.Default.MustsWarningCutoff, Settings.Default.MustsCriticalCutoff);
            _model = new TimeboxerModel();
            // The model raises these four events to ask the user something mid-operation. The
            // handlers below answer by setting flags on the event args.
            _model.GetProjectFacade().FileUpgradeNeeded += Model_FileUpgradeNeeded;
            _model.GetMentorFacade().MentorActionAlert += Model_MentorActionAlert;
            _model.GetMentorFacade().MentorActionQuestion += Model_MentorActionQuestion;
            _model.GetResourceFacade().AddingResource += Model_AddingResource;

            _layoutManager = new LayoutManager(this);
            _layoutManager.RestrictWidgitFunctions = Settings.Default.RestrictWidgitFunctions;
            Style = _displayState.DisplayStyle;
            // One item is added per VisualStyle value. Its Tag carries the value that
            // displayStyleItem_Click reads back, and only the current style starts checked.
            foreach (VisualStyle style in Enum.GetValues(typeof(VisualStyle)))
            {
                ToolStripMenuItem item = new ToolStripMenuItem(style.ToString());
                item.Tag = style;
                item.Checked = style == _displayState.DisplayStyle;
                item.Click += new EventHandler(displayStyleItem_Click);
                displayStyleToolStripMenuItem.DropDownItems.Add(item);
            }
            ShowViews();
            // The recent-file slots are filled from the saved settings before the window is first
            // shown, so unused slots start hidden.
            RefreshRecentFiles();
            RefreshTitle();
        }

        #region Properties

        public TimeboxerModel Model
        {
            get { return _model; }
        }

        public TimeboxerDisplayState DisplayState
        {
            get { return _displayState; }
        }

        public LayoutManager LayoutManager
        {
            get { return _layoutManager; }
        }

        #endregion

        #region Views

        /// <summary>Docks the "Timeboxes" view and creates the shared task menu (MDIMain.Views.cs).</summary>
        partial void ShowViews();

        /// <summary>Opens the window of a timebox (MDIMain.Views.cs).</summary>
        partial void ShowTimebox(int timeboxId);

        /// <summary>Runs the new-project wizard when it is available (MDIMain.Wizard.cs).</summary>
        partial void ShowNewProjectWizard(ref bool shown);

        public void DisplayTimebox(int timeboxId)
        {
            ShowTimebox(timeboxId);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // The start page stays open until ProjectOpened closes it, which happens after a new
            // project or a successful open.
            _startPage = new FormStartup(this);
            _startPage.MdiParent = this;
            _startPage.Show();
            if (Settings.Default.CheckForUpdatesOnStartup)
            {
                // The startup check runs in the background only when the setting is on. The Help
                // menu item runs it directly.
                new UpdateManager(this).CheckForUpdatesInBackgroundThread();
            }
        }

        private void displayStyleItem_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem clicked = (ToolStripMenuItem)sender;
            foreach (ToolStripMenuItem item in displayStyleToolStripMenuItem.DropDownItems)
            {
                // This keeps exactly one style checked, like a radio group.
                item.Checked = item == clicked;
            }
            Style = (VisualStyle)clicked.Tag;
            // The style is stored in the display state as well as applied here, because the
            // dialogs below take their style from _displayState.
            _displayState.DisplayStyle = (VisualStyle)clicked.Tag;
        }

        #endregion

        #region Project files

        public void NewProject(object sender, EventArgs e)
        {
            // Cancelling the save prompt stops the job before the current project is replaced.
            if (!SaveChangesIfNeeded())
                return;
            bool shown = false;
            if (Settings.Default.ShowNewProjectWizard)
            {
                // The wizard sets shown to true when it ran. Otherwise a blank project is created.
                ShowNewProjectWizard(ref shown);
            }
            if (!shown)
            {
                _model.GetProjectFacade().NewProject();
            }
            // Runs on both paths, so the start page closes and the title is updated either way.
            ProjectOpened();
        }

        public void OpenFile(object sender, EventArgs e)
        {
            if (!SaveChangesIfNeeded())
                return;
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                // The same filter catalogue entry serves the open and save dialogs.
                dialog.Filter = MessageLoader.GetControlLabel(this, "FileFilter");
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    OpenProject(dialog.FileName);
                }
            }
        }

        public void RecentItemClicked(RecentItemsEventArgs e)
        {
            if (SaveChangesIfNeeded())
            {
                OpenProject(e.File);
            }
        }

        private void recentFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The Tag holds the bare path. The Text carries the "&n " access-key prefix, so the
            // Tag is read instead.
            RecentItemClicked(new RecentItemsEventArgs((string)((ToolStripItem)sender).Tag));
        }

        /// <summary>
        /// Opens a .tbx file. A missing file or one of a version this program can't read is reported
        /// and leaves the recent files as they are.
        /// </summary>
        internal void OpenProject(string fileName)
        {
            try
            {
                _model.GetProjectFacade().OpenProject(fileName);
            }
            catch (FileNotFoundException)
            {
                MessageBox.Show(this, String.Format(MessageLoader.GetMsgBoxText(this, "FileNotFound"), fileName),
                    MessageLoader.GetMsgBoxTitle(this, "FileNotFound"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                // A missing file leaves the start page, title and recent files as they were.
                return;
            }
            catch (AppException ex)
            {
                // Shown by the error handler with the catalogue's text for its id.
                Application.OnThreadException(ex);
                // After a model error the start page still closes and the title is rebuilt from
                // the model's loaded project. The file is not added to the recent files.
                ProjectOpened();
                return;
            }
            // Only a successful open reaches this point, so failed opens never enter the recent
            // files.
            AddRecentFile(fileName);
            ProjectOpened();
        }

        private void saveToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SaveProject();
        }

        private void saveAsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SaveProjectAs();
        }

        /// <summary>Saves to the loaded file, or asks for one if the project was never saved. False if cancelled.</summary>
        private bool SaveProject()
        {
            // A NEW project has no file yet, so Save turns into Save As. Cancelling that dialog
            // returns false, which aborts the caller's job.
            if (_model.GetProjectFacade().Status == ProjectStatus.NEW)
            {
                return SaveProjectAs();
            }
            _model.GetProjectFacade().SaveProject(_model.GetProjectFacade().LoadedProject);
            return true;
        }

        private bool SaveProjectAs()
        {
            using (SaveFileDialog dialog = new SaveFileDialog())
            {
                dialog.Filter = MessageLoader.GetControlLabel(this, "FileFilter");
                // The extension is appended when the user types a name without one.
                dialog.DefaultExt = "tbx";
                if (dialog.ShowDialog(this) != DialogResult.OK)
                {
                    return false;
                }
                SaveProjectAs(dialog.FileName);
                return true;
            }
        }

        internal void SaveProjectAs(string fileName)
        {
            _model.GetProjectFacade().SaveProject(fileName);
            // A saved-as file becomes the most recent file, and the title then shows its name.
            AddRecentFile(fileName);
            RefreshTitle();
        }

        /// <summary>
        /// Asks whether to save a changed project before it is replaced or the program closes.
        /// True when the job may go on.
        /// </summary>
        private bool SaveChangesIfNeeded()
        {
            if (!_model.GetProjectFacade().ProjectHasChanges())
                return true;
            DialogResult answer = MessageBox.Show(this,
                String.Format(MessageLoader.GetMsgBoxText(this, "SaveChanges"), ProjectName),
                MessageLoader.GetMsgBoxTitle(this, "SaveChanges"), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
            // Yes can still return false if the project was never saved and the Save As dialog is
            // cancelled.
            if (answer == DialogResult.Yes)
                return SaveProject();
            // No discards the changes. Cancel, or closing the box, stops the job.
            return answer == DialogResult.No;
        }

        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void MDIMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Close() from the Exit item also raises FormClosing, so both ways out pass through
            // the save prompt.
            e.Cancel = !SaveChangesIfNeeded();
        }

        // The data layer outlives the window and would still forward its events here.
        private void DetachFromModel()
        {
            _model.GetProjectFacade().FileUpgradeNeeded -= Model_FileUpgradeNeeded;
            _model.GetMentorFacade().MentorActionAlert -= Model_MentorActionAlert;
            _model.GetMentorFacade().MentorActionQuestion -= Model_MentorActionQuestion;
            _model.GetResourceFacade().AddingResource -= Model_AddingResource;
        }

        private void ProjectOpened()
        {
            // After the first project opens, _startPage is null, so later calls skip the close.
            if (_startPage != null)
            {
                _startPage.Close();
                _startPage = null;
            }
            RefreshTitle();
        }

        private string ProjectName
        {
            get
            {
                string loaded = _model.GetProjectFacade().LoadedProject;
                // An unsaved project shows the catalogue's new-project label. A loaded one shows
                // only the file name, e.g. "C:\work\plan.tbx" gives "plan.tbx".
                return String.IsNullOrEmpty(loaded) ? MessageLoader.GetControlLabel(this, "NewProjectName") : Path.GetFileName(loaded);
            }
        }

        private void RefreshTitle()
        {
            Text = "Timebox Manager - " + ProjectName;
        }

        /// <summary>Puts the file first in the recent files, which keep four.</summary>
        private void AddRecentFile(string fileName)
        {
            // Removing the path first moves a reopened file to the top instead of listing it
            // twice. With [a,b,c,d], opening c gives [c,a,b,d]. Opening e gives [e,a,b,c,d], which
            // is trimmed to [e,a,b,c].
            Settings.Default.RecentFiles.Remove(fileName);
            Settings.Default.RecentFiles.Insert(0, fileName);
            // Four matches the four menu slots in RefreshRecentFiles.
            while (Settings.Default.RecentFiles.Count > 4)
            {
                Settings.Default.RecentFiles.RemoveAt(4);
            }
            // Assigned back: Mono saves only a setting that was set, not one changed in place.
            Settings.Default.RecentFiles = Settings.Default.RecentFiles;
            // Saved at once, so the list does not wait for the program to close.
            Settings.Default.Save();
            RefreshRecentFiles();
        }

        private void RefreshRecentFiles()
        {
            ToolStripMenuItem[] items = { recentFile1ToolStripMenuItem, recentFile2ToolStripMenuItem,
                                          recentFile3ToolStripMenuItem, recentFile4ToolStripMenuItem };
            for (int i = 0; i < items.Length; i++)
            {
                // Slots beyond the list's length are hidden. The separator is hidden when the list
                // is empty.
                items[i].Available = i < Settings.Default.RecentFiles.Count;
                if (items[i].Available)
                {
                    items[i].Text = "&" + (i + 1) + " " + Settings.Default.RecentFiles[i];
                    items[i].Tag = Settings.Default.RecentFiles[i];
                }
            }
            recentFilesToolStripSeparator.Available = Settings.Default.RecentFiles.Count > 0;
        }

        #endregion

        #region Model events

        private void Model_FileUpgradeNeeded(object sender, FileUpgradeEventArgs e)
        {
            // Any answer other than Yes cancels the upgrade. The message shows the file version
            // and where the backup goes.
            e.CancelUpgrade = MessageBox.Show(this,
                String.Format(MessageLoader.GetMsgBoxText(this, "FileUpgrade"), e.FileVersion, e.BackupFilePath),
                MessageLoader.GetMsgBoxTitle(this, "FileUpgrade"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes;
        }

        private void Model_MentorActionAlert(object sender, MentorEventArgs e)
        {
            MessageBox.Show(this, e.Message, MessageLoader.GetMsgBoxTitle(this, "MentorAlert"), MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        private void Model_MentorActionQuestion(object sender, MentorEventArgs e)
        {
            // The model goes on only when the user answers Yes.
            e.Continue = MessageBox.Show(this, e.Message, MessageLoader.GetMsgBoxTitle(this, "MentorQuestion"),
                MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
        }

        private void Model_AddingResource(object sender, AddingResourceEventArgs e)
        {
            if (MessageBox.Show(this, String.Format(MessageLoader.GetMsgBoxText(this, "AddingResource"), e.ShortName),
                MessageLoader.GetMsgBoxTitle(this, "AddingResource"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                // On Yes the resource is created here from the short name. On No the model is told
                // to cancel.
                _model.GetResourceFacade().CreateNewResource(new ResourceDTO(e.ShortName));
            }
            else
            {
                e.Cancel = true;
            }
        }

        #endregion

        #region Tools and Help

        private void optionsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The options dialog gets the shared display state, so its changes reach the other
            // views.
            using (OptionsDialog dialog = new OptionsDialog(this, _displayState))
            {
                dialog.ShowDialog(this);
            }
        }

        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            using (AboutDialog dialog = new AboutDialog(_displayState))
            {
                dialog.ShowDialog(this);
            }
        }

        private void releaseNotesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            using (FormReleaseNotes dialog = new FormReleaseNotes(_displayState.DisplayStyle))
            {
                dialog.ShowDialog(this);
            }
        }

        private void checkForUpdatesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The menu check runs directly instead of on a background thread like the startup
            // check.
            new UpdateManager(this).CheckForUpdates();
        }

        #endregion
    }
}
