using System.Collections.Generic;
using Unity.TimeboxerCore;
using Unity.TimeboxerCore.DTO;
using Xunit;

namespace Timeboxer.Tests
{
    public class CoreMentorTests : CoreTestBase
    {
        private readonly List<string> _heard = new List<string>();
        /// <summary>
        /// Sets Continue on alerts and questions; false vetoes the change.
        /// </summary>
        private bool _answer = true;

        public CoreMentorTests()
        {
            var mf = Model.GetMentorFacade();
            mf.MentorActionAlert += (s, e) => { _heard.Add("alert " + e.Property); e.Continue = _answer; };
            mf.MentorActionQuestion += (s, e) => { _heard.Add("question " + e.Property); e.Continue = _answer; };
            // Tickers carry no Continue: they only inform.
            mf.MentorActionTicker += (s, e) => _heard.Add("ticker " + e.Property + ": " + e.Message);
        }

        [Fact]
        public void LoweringAMustRaisesAnAlertThatCanVetoIt()
        {
            var task = NewTask(Leaf().Id, "Login", 1);
            task.MoSCoW = MoSCoW.SHOULD;
            _answer = false;
            Tasks.UpdateTask(task, null);
            Assert.Equal(new[] { "alert MoSCoW" }, _heard);
            // The veto leaves the task at MUST, as NewTask created it.
            Assert.Equal(MoSCoW.MUST, Tasks.GetTask(task.Id).MoSCoW);
            _answer = true;
            // The same task object is sent again after the veto.
            Tasks.UpdateTask(task, null);
            Assert.Equal(MoSCoW.SHOULD, Tasks.GetTask(task.Id).MoSCoW);
        }

        [Fact]
        public void MovingATimeboxTicksAndWideningItsParentAsks()
        {
            var release = Timeboxes.CreateNewTimebox(TimeboxType.COMPOSITE, 0);
            release.Title = "Release 1";
            Timeboxes.UpdateTimebox(release);
            var leaf = Leaf();
            leaf.Title = "Sprint";
            leaf.EndDate = leaf.EndDate.AddDays(7);
            Timeboxes.UpdateTimebox(leaf);
            // Cleared so only the move's events are checked.
            _heard.Clear();
            leaf = Timeboxes.GetTimebox(leaf.Id);
            leaf.ParentId = release.Id;
            Timeboxes.UpdateTimebox(leaf);
            // The ticker comes before the question. The leaf now ends 7 days later, so the parent
            // would have to widen.
            Assert.Equal(new[] { "ticker ParentTimebox: Timebox moved from <None> to Release 1.", "question ParentTimebox_EndDate" }, _heard);
        }

        [Fact]
        public void ReturningALiveTimeboxToSetupAsksFirst()
        {
            var tb = Leaf();
            Timeboxes.ChangeTimeboxState(tb.Id, TimeboxStatus.LIVE);
            _answer = false;
            Timeboxes.ChangeTimeboxState(tb.Id, TimeboxStatus.SETUP);
            Assert.Equal(new[] { "question Status_Setup" }, _heard);
            Assert.Equal(TimeboxStatus.LIVE, Timeboxes.GetTimebox(tb.Id).Status);
            _answer = true;
            Timeboxes.ChangeTimeboxState(tb.Id, TimeboxStatus.SETUP);
            Assert.Equal(TimeboxStatus.SETUP, Timeboxes.GetTimebox(tb.Id).Status);
        }

        [Fact]
        public void ClosingATaskWithWorkLeftIsAnnounced()
        {
            var tb = Leaf();
            var task = NewTask(tb.Id, "Docs", 2);
            Tasks.UpdateTask(task, new[] { Resources.CreateNewResource(new ResourceDTO("Ann")) });
            task = Tasks.GetTask(task.Id);
            task.Closed = true;
            Tasks.UpdateTask(task, null);
            Assert.Contains("ticker Closed: Task closed.", _heard);
            // Closing zeroes the remaining duration of each allocation.
            Assert.Equal(0, Resources.GetResourceCommitmentTaskAllocations(task)[0].ActualDurationRemaining);
        }

        [Fact]
        public void PermissionsComeFromTheProfile()
        {
            var tbp = Timeboxes.GetTimeboxPermissions();
            Assert.True(Tasks.GetTaskPermissions().CanChangeEstimateWhenLive);
            Assert.True(tbp.CanChangeObjectiveWhenLive);
            Assert.False(tbp.CanChangeStartDateWhenLive);
            Assert.False(tbp.CanChangeEndDateWhenLive);
        }
    }
}
