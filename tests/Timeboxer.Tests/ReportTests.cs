using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using CrystalDecisions.Windows.Forms;
using Crownwood.DotNetMagic.Common;
using Unity.TimeboxerApp.GUI.Reporting;
using Unity.TimeboxerCore;
using Unity.TimeboxerCore.DTO;
using Xunit;

namespace Timeboxer.Tests
{
    /// <summary>The report forms shown on a leaf with two committed resources and tasks with actuals.</summary>
    public class ReportTests : CoreTestBase
    {
        private readonly TimeboxDTO _tb;

        public ReportTests()
        {
            _tb = Leaf();
            _tb.Title = "Sprint 1";
            Timeboxes.UpdateTimebox(_tb);
            // Read back after the update so the start and end dates used in the expected detail
            // row are the stored ones.
            _tb = Timeboxes.GetTimebox(_tb.Id);
            var ann = Resources.CreateNewResource(new ResourceDTO("Ann"));
            var bob = Resources.CreateNewResource(new ResourceDTO("Bob"));
            Tasks.UpdateTask(NewTask(_tb.Id, "Login", 4), new[] { ann, bob });
            Tasks.UpdateTask(NewTask(_tb.Id, "Help", 1), new[] { bob });
            // Only Login's allocations get actuals, so Help is left with nothing worked.
            foreach (var a in Resources.GetResourceCommitmentTaskAllocations(Tasks.GetTasks(_tb.Id).First(t => t.Name == "Login")))
            {
                a.ActualDurationWorked = 1.5;
                a.ActualDurationRemaining = 1;
                Resources.UpdateResourceCommitmentTaskAllocation(a);
            }
        }

        /// <summary>Shows the form and returns what its viewer shows, as "resource: task worked/remaining" lines and the detail row.</summary>
        private static string[] Shown(FormTimeboxReport form)
        {
            using (form)
            {
                form.Show();
                Application.DoEvents();
                var viewer = form.Controls.OfType<CrystalReportViewer>().Single();
                // The viewer's report source is a data set seen through IListSource, whose list is
                // a DataViewManager over it.
                var data = ((DataViewManager)((IListSource)viewer.ReportSource).GetList()).DataSet;
                var detail = data.Tables["TimeboxDetail"].Rows.Cast<DataRow>().Select(r => string.Join(" - ", r.ItemArray));
                // Each resource row expands to one line per child row of the ResourcesTasks
                // relation.
                return detail.Concat(data.Tables["Resources"].Rows.Cast<DataRow>().SelectMany(r => r.GetChildRows("ResourcesTasks")
                    .Select(t => r["Resource"] + ": " + t["Task"] + " " + t["Worked"] + "/" + t["Remaining"]))).ToArray();
            }
        }

        [Fact]
        public void TheStatusReportShowsEachResourcesTasksWithWorkDoneAndLeft()
        {
            string dates = " - " + _tb.StartDate.ToLongDateString() + " - " + _tb.EndDate.ToLongDateString();
            // Ann and Bob each show Login's 1.5 worked and 1 left; Help was given no actuals.
            Assert.Equal(new[] { "Sprint 1" + dates, "Ann: Login 1.5/1", "Bob: Login 1.5/1", "Bob: Help 0/1" },
                Shown(new FormTimeboxStatusReport(VisualStyle.IDE, _tb.Id, Model)));
        }

        [Fact]
        public void ThePostTimeboxReportShowsTheClosedTimeboxsFinalWork()
        {
            // The tasks are closed before the timebox, and the report then shows nothing left on
            // any of them.
            foreach (var t in Tasks.GetTasks(_tb.Id)) { t.Closed = true; Tasks.UpdateTask(t, null); }
            Timeboxes.ChangeTimeboxState(_tb.Id, TimeboxStatus.CLOSED);
            // Skip(1) drops the detail row, which this test does not check.
            Assert.Equal(new[] { "Ann: Login 1.5/0", "Bob: Login 1.5/0", "Bob: Help 0/0" },
                Shown(new FormPostTimeboxReport(VisualStyle.IDE, _tb.Id, Model)).Skip(1));
        }
    }
}
