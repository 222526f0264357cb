using System;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using Unity.TimeboxerCore;
using Unity.TimeboxerCore.DataAccess.Upgrade;
using Unity.TimeboxerCore.DTO;
using Unity.TimeboxerCore.Exceptions;
using Xunit;

namespace Timeboxer.Tests
{
    public class CoreProjectTests : CoreTestBase
    {
        private static void Sql(string file, string sql, string version)
        {
            using (var c = new SQLiteConnection("Data Source=" + file))
            {
                c.Open();
                // @v is bound whether or not the statement uses it. The SQL may hold several
                // statements.
                using (var cmd = new SQLiteCommand(sql, c)) { cmd.Parameters.AddWithValue("@v", version); cmd.ExecuteNonQuery(); }
            }
        }

        private string TemplateCopy()
        {
            string f = TempTbx();
            // A copy of the shipped template gives a real file to tamper with.
            File.Copy(Path.Combine(TimeboxerConfiguration.ApplicationExeFolder, "normal.tbx"), f);
            return f;
        }

        [Fact]
        public void NewProjectStartsFromTheTemplate()
        {
            var pf = Model.GetProjectFacade();
            Assert.Equal(TimeboxerModel.ProjectFacade.ProjectStatus.NEW, pf.Status);
            Assert.False(pf.ProjectHasChanges());
            Assert.IsType<ProjectDTO>(Timeboxes.GetTimebox(0));
            Assert.Empty(Timeboxes.GetTimeboxes(0));
            Assert.Equal(new WorkingWeek("1111100").ToString(), Timeboxes.GetTimeboxWorkingDays(Leaf().Id).WorkingWeek.ToString());
        }

        [Fact]
        public void SaveAsThenOpenRestoresTheProject()
        {
            var pf = Model.GetProjectFacade();
            var tb = Leaf();
            tb.Title = "Sprint 1";
            Timeboxes.UpdateTimebox(tb);
            NewTask(tb.Id, "Login page", 2);
            var project = Timeboxes.GetTimebox(0);
            project.Title = "Shop";
            Timeboxes.UpdateTimebox(project);
            string file = TempTbx();

            pf.SaveProject(file);
            Assert.Equal(TimeboxerModel.ProjectFacade.ProjectStatus.EXISTING, pf.Status);
            Assert.False(pf.ProjectHasChanges());
            pf.NewProject();
            Assert.Empty(Timeboxes.GetTimeboxes(0));
            pf.OpenProject(file);

            Assert.Equal(file, pf.LoadedProject);
            Assert.Equal("Shop", Timeboxes.GetTimebox(0).Title);
            var reopened = Timeboxes.GetTimeboxes(0).Single();
            Assert.Equal("Sprint 1", reopened.Title);
            Assert.Equal(2, Tasks.GetTasks(reopened.Id).Single(t => t.Name == "Login page").InitialEstimate);
        }

        [Fact]
        public void SaveWritesLaterChangesToTheSameFile()
        {
            var pf = Model.GetProjectFacade();
            string file = TempTbx();
            pf.SaveProject(file);
            Leaf();
            pf.SaveProject(file);
            pf.NewProject();
            pf.OpenProject(file);
            Assert.Single(Timeboxes.GetTimeboxes(0));
        }

        [Fact]
        public void OnlyStructuralChangesMarkTheProjectChanged()
        {
            var pf = Model.GetProjectFacade();
            var project = Timeboxes.GetTimebox(0);
            project.Title = "Renamed";
            // RENAME is below the severity that marks the project changed; REFACTOR reaches it.
            Timeboxes.UpdateTimebox(project);           // RENAME
            Assert.False(pf.ProjectHasChanges());
            Leaf();                                      // REFACTOR
            Assert.True(pf.ProjectHasChanges());
        }

        [Fact]
        public void OpeningAMissingFileFails()
        {
            Assert.Throws<FileNotFoundException>(() => Model.GetProjectFacade().OpenProject(TempTbx()));
        }

        [Fact]
        public void AFileNewerThanTheEngineIsRefusedAndANewProjectLoaded()
        {
            string file = TemplateCopy();
            // 9.0.0 is newer than the engine.
            Sql(file, "UPDATE Metadata SET value = @v WHERE property = 'Version'", "9.0.0");
            // A timebox created before opening shows the current project was replaced by a new
            // one.
            Leaf();
            Assert.Equal("APP-020", Assert.ThrowsAny<AppException>(() => Model.GetProjectFacade().OpenProject(file)).MsgID);
            Assert.Empty(Timeboxes.GetTimeboxes(0));
        }

        // An older file: FileUpgradeNeeded, the backup, the scripts, the upgraded copy saved over the file. The
        // reopen that follows reads the version from Metadata, which the given scripts never change (they keep
        // TB_FileVersion), so the upgrade is offered again and script 1.0.48 fails on its CREATE TABLE.
        [Fact]
        public void OpeningAnOlderFileRunsTheUpgradeScripts()
        {
            string file = TemplateCopy();
            Sql(file, "DROP TABLE TB_FileVersion; UPDATE Metadata SET value = @v WHERE property = 'Version'", "1.0.47");
            byte[] original = File.ReadAllBytes(file);
            Version offered = null;
            // Keeps only the first offer; the reopen after upgrading offers again.
            FileUpgradeHandler accept = (s, e) => offered = offered ?? e.FileVersion;
            Model.GetProjectFacade().FileUpgradeNeeded += accept;
            SQLiteException ex;
            try { ex = Assert.Throws<SQLiteException>(() => Model.GetProjectFacade().OpenProject(file)); }
            finally { Model.GetProjectFacade().FileUpgradeNeeded -= accept; }

            Assert.Contains("TB_FileVersion already exists", ex.Message);
            Assert.Equal(new Version(1, 0, 47), offered);
            // The backup sits beside the file with a .tbxbak suffix.
            Assert.True(File.Exists(file + ".tbxbak"));
            using (var c = new SQLiteConnection("Data Source=" + file))
            {
                c.Open();
                // The table script 1.0.48 created holds the file's old version.
                Assert.Equal("1.0.47", new SQLiteCommand("SELECT FileVersion FROM TB_FileVersion", c).ExecuteScalar());
            }
            Assert.NotEqual(original, File.ReadAllBytes(file));
        }

        [Fact]
        public void DecliningTheUpgradeLeavesTheFileAndLoadsANewProject()
        {
            string file = TemplateCopy();
            Sql(file, "DROP TABLE TB_FileVersion; UPDATE Metadata SET value = @v WHERE property = 'Version'", "1.0.47");
            byte[] original = File.ReadAllBytes(file);
            FileUpgradeHandler decline = (s, e) => e.CancelUpgrade = true;
            Model.GetProjectFacade().FileUpgradeNeeded += decline;
            try { Model.GetProjectFacade().OpenProject(file); }
            finally { Model.GetProjectFacade().FileUpgradeNeeded -= decline; }
            // Declining leaves the file unchanged byte for byte and makes no backup.
            Assert.Equal(original, File.ReadAllBytes(file));
            Assert.False(File.Exists(file + ".tbxbak"));
        }

        [Fact]
        public void UpgradeScriptsNewerThanTheFileAreReturnedInOrder()
        {
            var checker = new UpgradeScriptChecker();
            var scripts = checker.GetUpgradeScripts(new Version(1, 0, 47));
            // Keyed by version, ascending, and only those newer than the given version.
            Assert.Equal(new[] { new Version(1, 0, 48), new Version(1, 0, 49) }, scripts.Keys.ToArray());
            Assert.StartsWith("CREATE TABLE TB_FileVersion", scripts.Values.First());
            Assert.Single(checker.GetUpgradeScripts(new Version(1, 0, 48)));
            Assert.Empty(checker.GetUpgradeScripts(new Version(1, 0, 49)));
            // No script may be newer than the engine.
            Assert.True(new Version(1, 0, 49) <= TimeboxerConfiguration.EngineVersion);
        }
    }
}
