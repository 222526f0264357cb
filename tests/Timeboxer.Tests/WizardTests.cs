using System;
using System.Linq;
using System.Windows.Forms;
using Unity.TimeboxerApp.GUI;
using Unity.TimeboxerApp.GUI.Wizard;
using Unity.TimeboxerApp.Properties;
using Unity.TimeboxerCore;
using Unity.TimeboxerCore.DTO;
using Xunit;
using static Timeboxer.Tests.FormTestHelpers;

namespace Timeboxer.Tests
{
    /// <summary>
    /// The wizard as the main window opens it, worked from a timer inside its modal loop like a user:
    /// counts and names typed into its pages, then Next, Finish or Cancel.
    /// </summary>
    public class WizardTests : IDisposable
    {
        private readonly MDIMain _main;

        public WizardTests()
        {
            // The wizard only opens when this setting is on. The update check is turned off so it
            // does not run during startup.
            Settings.Default.ShowNewProjectWizard = true;
            Settings.Default.CheckForUpdatesOnStartup = false;
            _main = new MDIMain();
            _main.Show();
        }

        public void Dispose()
        {
            _main.Model.GetProjectFacade().NewProject();
            _main.Close();
            _main.Dispose();
            // One test turns the setting off, so it is restored and saved for later runs.
            Settings.Default.ShowNewProjectWizard = true;
            Settings.Default.Save();
        }

        private TimeboxerModel Model => _main.Model;


        /// <summary>Runs <paramref name="open"/>, working the wizard it shows with <paramref name="script"/>; fails if none shows.</summary>
        private static void Drive(Action open, Action<FormNewProjectWizard> script)
        {
            bool ran = false;
            // A Forms timer ticks on the UI thread, so it keeps firing inside the wizard's modal
            // loop while open() is blocked.
            using (Timer timer = new Timer { Interval = 50 })
            {
                timer.Tick += (s, e) =>
                {
                    FormNewProjectWizard wizard = Application.OpenForms.OfType<FormNewProjectWizard>().FirstOrDefault(f => f.Visible);
                    if (wizard == null || ran) return;
                    // Set before the script runs, because the script's button clicks can pump
                    // messages and let another tick arrive.
                    ran = true;
                    script(wizard);
                };
                timer.Start();
                open();
            }
            // Fails if open() returned without a visible wizard ever appearing.
            Assert.True(ran);
        }

        private static void Next(FormNewProjectWizard wizard, int times)
        {
            for (int i = 0; i < times; i++) wizard.WizardControlField.NextButton.PerformClick();
        }

        /// <summary>
        /// Timebox 0 carries the project name, as the first test shows. The lists are that
        /// timebox's children.
        /// </summary>
        private string[] Titles() => Model.GetTimeboxFacade().GetTimeboxes(0).Select(t => t.Title).ToArray();
        private string[] ResourceNames() => Model.GetResourceFacade().GetResources(0).Select(r => r.FullName).ToArray();
        private string[] TaskNames() => Model.GetTaskFacade().GetTasks(0).Select(t => t.Name).ToArray();

        [Fact]
        public void NewProjectThroughTheWizardHoldsWhatWasEntered()
        {
            string confirmed = null;
            Drive(() => _main.NewProject(this, EventArgs.Empty), wizard =>
            {
                // One Next leaves page 0. The four below then reach page 5, the confirmation page
                // read afterwards.
                Next(wizard, 1);
                Find<TextBox>(wizard, "txtProjectName").Text = "Apollo";
                Find<NumericUpDown>(wizard, "nudTimeboxes").Value = 3;
                // Setting the count first creates the rows. Only row 1 is renamed, so the others
                // keep their default titles.
                Find<DataGridView>(wizard, "grdTimeboxes").Rows[1].Cells[0].Value = "Design";
                Find<NumericUpDown>(wizard, "nudResources").Value = 2;
                Find<NumericUpDown>(wizard, "nudTasks").Value = 1;
                Next(wizard, 4);
                Control confirmation = wizard.WizardControlField.WizardPages[5].Control;
                confirmed = string.Join("|", Enumerable.Range(0, 4).Select(i => Find<Label>(confirmation, "lblDetail" + i).Text));
                wizard.WizardControlField.FinishButton.PerformClick();
            });

            Assert.Equal("Apollo|Timeboxes: 3|Resources: 2|Tasks: 1", confirmed);
            Assert.Equal("Apollo", Model.GetTimeboxFacade().GetTimebox(0).Title);
            Assert.Equal(new[] { "Timebox 1", "Design", "Timebox 3" }, Titles());
            Assert.All(Model.GetTimeboxFacade().GetTimeboxes(0), t => Assert.IsType<LeafTimeboxDTO>(t));
            Assert.Equal(new[] { "Resource 1", "Resource 2" }, ResourceNames());
            Assert.Equal(new[] { "Task 1" }, TaskNames());
        }

        [Fact]
        public void WizardViewRenamesAddsAndRemovesItemsOfTheOpenProject()
        {
            // The open project starts with timeboxes A and B and a resource named Bob.
            foreach (string title in new[] { "A", "B" })
            {
                TimeboxDTO tb = Model.GetTimeboxFacade().CreateNewTimebox(TimeboxType.LEAF, 0);
                tb.Title = title;
                Model.GetTimeboxFacade().UpdateTimebox(tb);
            }
            Model.GetResourceFacade().CreateNewResource(new ResourceDTO("Bob"));

            Drive(() => _main.ShowWizardView(this, EventArgs.Empty), wizard =>
            {
                Next(wizard, 2);
                Find<DataGridView>(wizard, "grdTimeboxes").Rows[0].Cells[0].Value = "Alpha";
                // The rename is done before the count is cut to 1, so the kept row is the renamed
                // A and B is removed.
                Find<NumericUpDown>(wizard, "nudTimeboxes").Value = 1;
                // Raising the count keeps Bob and adds a default-named resource.
                Find<NumericUpDown>(wizard, "nudResources").Value = 2;
                Next(wizard, 3);
                wizard.WizardControlField.FinishButton.PerformClick();
            });

            Assert.Equal(new[] { "Alpha" }, Titles());
            Assert.Equal(new[] { "Bob", "Resource 2" }, ResourceNames());
        }

        [Fact]
        public void DoNotShowTurnsTheSettingOffAndCancelLeavesTheProject()
        {
            Model.GetTimeboxFacade().CreateNewTimebox(TimeboxType.LEAF, 0);

            Drive(() => _main.ShowWizardView(this, EventArgs.Empty), wizard =>
            {
                Find<CheckBox>(wizard, "chkDoNotShow").Checked = true;
                Next(wizard, 2);
                // These edits are abandoned by Cancel. Only the checkbox's effect on the setting
                // survives.
                Find<NumericUpDown>(wizard, "nudTimeboxes").Value = 0;
                Find<NumericUpDown>(wizard, "nudTasks").Value = 2;
                ((Button)wizard.CancelButton).PerformClick();
            });

            Assert.False(Settings.Default.ShowNewProjectWizard);
            Assert.Single(Titles());
            Assert.Empty(TaskNames());
        }
    }
}
