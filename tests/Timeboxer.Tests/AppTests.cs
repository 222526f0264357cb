using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Crownwood.DotNetMagic.Common;
using Unity.TimeboxerApp.Deployment;
using Unity.TimeboxerApp.GUI;
using Unity.TimeboxerApp.GUI.Menu;
using Unity.TimeboxerApp.Properties;
using Unity.TimeboxerCore;
using Unity.TimeboxerCore.DTO;
using Xunit;
using static Timeboxer.Tests.FormTestHelpers;

namespace Timeboxer.Tests
{
    /// <summary>
    /// The main window's jobs. The beta check in Main refuses to start (its date has passed), so the
    /// window is created as Main does after it.
    /// </summary>
    public class AppTests : IDisposable
    {
        private readonly MDIMain _main;
        /// <summary>
        /// A unique folder per test instance, removed with its saved files in Dispose.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "tbx-" + Guid.NewGuid());
        /// <summary>Caption of each dialog the program showed, in order; answered by <see cref="_answer"/>.</summary>
        private readonly List<string> _shown = new List<string>();
        private Func<Form, DialogResult> _answer = f => DialogResult.OK;
        private readonly System.Windows.Forms.Timer _timer = new System.Windows.Forms.Timer();
        /// <summary>
        /// Dialogs already answered. An entry is dropped once its form is hidden, so a dialog shown
        /// again is answered again.
        /// </summary>
        private readonly HashSet<Form> _answered = new HashSet<Form>();

        public AppTests()
        {
            Directory.CreateDirectory(_folder);
            // Settings persist between tests: turn off the wizard and the update request at
            // startup, and empty the recent list.
            Settings.Default.ShowNewProjectWizard = false;
            Settings.Default.CheckForUpdatesOnStartup = false;
            Settings.Default.RecentFiles.Clear();
            _main = new MDIMain();
            _main.Show();
            Application.DoEvents();
            // Answers each modal dialog once while it is up, from inside its own message loop.
            _timer.Interval = 50;
            _timer.Tick += (s, e) =>
            {
                _answered.RemoveWhere(f => !f.Visible);
                // The latest opened form that is both visible and modal.
                Form top = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && f.Modal);
                // Add returns false for a dialog already answered, so each gets one click.
                if (top == null || !_answered.Add(top)) return;
                _shown.Add(top.Text);
                DialogResult r = _answer(top);
                // By text first: Mono's message boxes give their buttons other DialogResults.
                Button[] buttons = AllControls(top).OfType<Button>().ToArray();
                // Replace strips the mnemonic marker from button text.
                Button b = buttons.FirstOrDefault(c => c.Text.Replace("&", "") == r.ToString()) ?? buttons.FirstOrDefault(c => c.DialogResult == r);
                // Clicked after this tick returns, so a dialog the click opens gets answered too.
                top.BeginInvoke((MethodInvoker)(() => { if (b != null) b.PerformClick(); else if (r != DialogResult.None) top.Close(); }));
            };
            _timer.Start();
        }

        public void Dispose()
        {
            // No answers a save prompt on close, so the window closes without saving.
            _answer = f => DialogResult.No;
            _main.Close();
            _timer.Dispose();
            _main.Dispose();
            Directory.Delete(_folder, true);
        }

        private static void PumpUntil(Func<bool> done)
        {
            Stopwatch sw = Stopwatch.StartNew();
            // Gives up after 15 s without failing; the assertions that follow report it.
            while (!done() && sw.ElapsedMilliseconds < 15000) { Application.DoEvents(); Thread.Sleep(20); }
        }

        private TimeboxerModel.ProjectFacade Project => _main.Model.GetProjectFacade();

        [Fact]
        public void BetaCheckRefusesToStartOnceTheBetaHasEnded()
        {
            Assert.False(BetaProgrammeManager.CheckExpiryDate());
            Assert.Equal(new[] { "Beta Programme Ended" }, _shown);
        }

        [Fact]
        public void NewProjectIsSavedAndReopenedFromTheRecentFiles()
        {
            _main.newToolStripButton.PerformClick();
            Assert.Empty(_main.MdiChildren);   // the start page has made way for the project
            _main.Model.GetTimeboxFacade().CreateNewTimebox(TimeboxType.LEAF, 0);
            string file = Path.Combine(_folder, "plan.tbx");

            _main.SaveProjectAs(file);
            Assert.False(Project.ProjectHasChanges());
            Assert.Equal("Timebox Manager - plan.tbx", _main.Text);
            _main.NewProject(this, EventArgs.Empty);
            Assert.Empty(_main.Model.GetTimeboxFacade().GetTimeboxes(0));

            // recentFile1's Tag holds the most recent path.
            _main.RecentItemClicked(new RecentItemsEventArgs((string)_main.recentFile1ToolStripMenuItem.Tag));
            Assert.Equal(file, Project.LoadedProject);
            Assert.Single(_main.Model.GetTimeboxFacade().GetTimeboxes(0));
            Assert.Equal(new[] { file }, Settings.Default.RecentFiles.Cast<string>());
            Assert.Empty(_shown);
        }

        [Fact]
        public void RecentFilesKeepTheLastFourMostRecentFirst()
        {
            // Five saves keep only four, 5 to 2. Opening 3 moves it to the front: 3, 5, 4, 2, and
            // 1 is gone.
            for (int i = 1; i <= 5; i++) _main.SaveProjectAs(Path.Combine(_folder, i + ".tbx"));
            _main.RecentItemClicked(new RecentItemsEventArgs(Path.Combine(_folder, "3.tbx")));

            Assert.Equal(new[] { "3", "5", "4", "2" }, Settings.Default.RecentFiles.Cast<string>().Select(Path.GetFileNameWithoutExtension));
            Assert.Equal(Path.Combine(_folder, "5.tbx"), _main.recentFile2ToolStripMenuItem.Tag);
        }

        [Fact]
        public void ClosingWithChangesAsksToSave()
        {
            _main.Model.GetTimeboxFacade().CreateNewTimebox(TimeboxType.LEAF, 0);

            _answer = f => DialogResult.Cancel;
            _main.exitToolStripMenuItem.PerformClick();
            // Cancel at the save prompt vetoes the exit, so the window and its changes survive.
            Assert.Equal(new[] { "Timebox Manager" }, _shown);
            Assert.False(_main.IsDisposed);
            Assert.True(Project.ProjectHasChanges());

            _answer = f => DialogResult.No;
            _main.Close();
            Assert.True(_main.IsDisposed);
            // The second prompt, answered No, closes without saving.
            Assert.Equal(2, _shown.Count);
        }

        [Fact]
        public void OpeningAMissingFileIsReportedAndKeptOutOfTheRecentFiles()
        {
            _main.RecentItemClicked(new RecentItemsEventArgs(Path.Combine(_folder, "gone.tbx")));

            Assert.Equal(new[] { "Open Project" }, _shown);
            Assert.Empty(Settings.Default.RecentFiles);
            Assert.Equal(TimeboxerModel.ProjectFacade.ProjectStatus.NEW, Project.Status);
        }

        [Fact]
        public void MentorQuestionAnsweredNoVetoesTheChange()
        {
            TimeboxerModel.TimeboxFacade timeboxes = _main.Model.GetTimeboxFacade();
            TimeboxDTO tb = timeboxes.CreateNewTimebox(TimeboxType.LEAF, 0);
            timeboxes.ChangeTimeboxState(tb.Id, TimeboxStatus.LIVE);
            _answer = f => DialogResult.No;

            timeboxes.ChangeTimeboxState(tb.Id, TimeboxStatus.SETUP);

            Assert.Equal(TimeboxStatus.LIVE, timeboxes.GetTimebox(tb.Id).Status);
            Assert.Equal(new[] { "Timebox Mentor" }, _shown);
        }

        [Fact]
        public void PastedTaskWithAnUnknownResourceAsksToCreateIt()
        {
            TimeboxDTO tb = _main.Model.GetTimeboxFacade().CreateNewTimebox(TimeboxType.LEAF, 0);
            _answer = f => DialogResult.Yes;

            // The row's last field names a resource the project lacks. That raises the prompt, and
            // Yes creates it.
            _main.Model.GetDataTransferFacade().ImportTasksFromString("Design\t2\tM\tAnn\r\n", tb.Id);

            Assert.Equal(new[] { "Add Resource" }, _shown);
            Assert.NotNull(_main.Model.GetResourceFacade().GetResource("Ann"));
        }

        [Fact]
        public void OptionsAreCheckedThenSavedToTheSettingsAndTheDials()
        {
            int attempt = 0;
            _answer = f =>
            {
                // 40 is below the warning value of 50, so the load dial warns while Options is
                // still open beneath it. Options is released from _answered so it can be answered
                // again, this time with 60.
                if (f.Text != "Options")                              // the load dial's warning: Options comes up again
                {
                    _answered.RemoveWhere(x => x.Text == "Options");
                    return DialogResult.OK;
                }
                Find<NumericUpDown>(f, "numLoadWarning").Value = 50;
                Find<NumericUpDown>(f, "numLoadCritical").Value = attempt++ == 0 ? 40 : 60;
                Find<CheckBox>(f, "chkAutoUpdates").Checked = true;
                return DialogResult.OK;
            };

            _main.optionsToolStripMenuItem.PerformClick();

            Assert.Equal(new[] { "Options", "Load Dial", "Options" }, _shown);
            Assert.Equal(60, Settings.Default.LoadCriticalCutoff);
            Assert.Equal(50, TimeboxerConfiguration.TimeboxAlertCutoffs.LoadWarningCutoff);
            Assert.True(Settings.Default.CheckForUpdatesOnStartup);
        }

        [Fact]
        public void DisplayStyleFromTheMenuReachesTheObservers()
        {
            ToolStripItem plain = _main.displayStyleToolStripMenuItem.DropDownItems.Cast<ToolStripItem>().Single(i => i.Text == "Plain");
            plain.PerformClick();

            Assert.Equal(VisualStyle.Plain, _main.DisplayState.DisplayStyle);
            Assert.Equal(VisualStyle.Plain, ((FormStartup)_main.MdiChildren.Single()).Style);
        }

        [Fact]
        public void AboutBoxShowsVersionsAndTheTrialExpiryWithoutALicence()
        {
            string[] labels = null;
            _answer = f => { labels = AllControls(f).Select(c => c.Text).ToArray(); return DialogResult.Cancel; };

            _main.aboutToolStripMenuItem.PerformClick();

            Assert.Contains("Timebox Manager - Version 1.0.49.0", labels);
            Assert.Contains("Copyright © Sample Vendor", labels);
            Assert.Contains(labels, l => l.StartsWith("Trial Version - Expires on "));
        }

        [Fact]
        public void ReleaseNotesShowTheShippedFile()
        {
            string notes = null;
            _answer = f => { notes = Find<TextBox>(f, "txtReleaseNotes").Text; return DialogResult.Cancel; };

            _main.releaseNotesToolStripMenuItem.PerformClick();

            Assert.StartsWith("Timebox Manager - Release Notes", notes);
        }

        /// <summary>Serves the version file and the installer it names at the configured update address.</summary>
        private static HttpListener Serve(string version)
        {
            HttpListener listener = new HttpListener();
            // Host, port and path must match the update address the program is configured with.
            listener.Prefixes.Add("http://127.0.0.1:48123/timeboxmanager/");
            listener.Start();
            new Thread(() =>
            {
                while (listener.IsListening)
                {
                    HttpListenerContext c;
                    // GetContext throws once Dispose stops the listener, which ends this thread.
                    try { c = listener.GetContext(); } catch (HttpListenerException) { return; }
                    // version.xml gets the document naming the installer. Any other path gets a
                    // body the download test reads back.
                    byte[] body = Encoding.UTF8.GetBytes(c.Request.Url.AbsolutePath.EndsWith("version.xml")
                        ? "<TimeboxManager><Version>" + version + "</Version><Installer>http://127.0.0.1:48123/timeboxmanager/TbmSetupTest.exe</Installer></TimeboxManager>"
                        : "installer " + version);
                    c.Response.OutputStream.Write(body, 0, body.Length);
                    c.Response.Close();
                }
            }) { IsBackground = true }.Start();
            return listener;
        }

        [Fact]
        public void UpdateCheckSaysSoWhenTheServedVersionIsNotNewer()
        {
            using (Serve("1.0.0.0"))
            {
                _main.checkForUpdatesToolStripMenuItem.PerformClick();
            }
            Assert.Equal(new[] { "Check For Updates" }, _shown);
        }

        [Fact]
        public void UpdateCheckDownloadsTheInstallerOfANewerVersionToTheTempFolder()
        {
            string installer = Path.Combine(Path.GetTempPath(), "TbmSetupTest.exe");
            File.Delete(installer);
            _answer = f => DialogResult.OK;    // starting a downloaded installer fails on Linux: its error is shown
            using (Serve("99.0.0.0"))
            {
                _main.checkForUpdatesToolStripMenuItem.PerformClick();
                // Waits until the installer is on disk and the update window has gone.
                PumpUntil(() => File.Exists(installer) && !Application.OpenForms.Cast<Form>().Any(f => f.Text == "Timebox Manager Update" && f.Visible));
            }
            Assert.Equal("installer 99.0.0.0", File.ReadAllText(installer));
            // A newer version downloads instead of saying there is nothing new.
            Assert.DoesNotContain("Check For Updates", _shown);
            File.Delete(installer);
        }

        [Fact]
        public void RecentFilesSurviveAReloadOfTheSettings()
        {
            string file = Path.Combine(_folder, "kept.tbx");
            _main.SaveProjectAs(file);
            // Passes only if saving stored the recent list, not just kept it in memory.
            Settings.Default.Reload();
            Assert.Equal(new[] { file }, Settings.Default.RecentFiles.Cast<string>());
        }
    }
}
