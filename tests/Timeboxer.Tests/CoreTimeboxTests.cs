using System;
using System.Collections.Generic;
using System.Linq;
using Unity.TimeboxerCore.DTO;
using Unity.TimeboxerCore.Exceptions;
using Xunit;

namespace Timeboxer.Tests
{
    public class CoreTimeboxTests : CoreTestBase
    {
        [Fact]
        public void CompositeAndLeafTimeboxesFormAHierarchy()
        {
            var release = Timeboxes.CreateNewTimebox(TimeboxType.COMPOSITE, 0);
            var leaf = Leaf(release.Id);
            Assert.IsType<CompositeTimeboxDTO>(release);
            Assert.IsType<LeafTimeboxDTO>(leaf);
            Assert.Equal(release.Id, leaf.ParentId);
            Assert.Equal(leaf.Id, Timeboxes.GetTimeboxes(release.Id).Single().Id);
            Assert.Equal(new[] { release.Id, leaf.Id }, Timeboxes.CascadedGetTimeboxes(0).Select(t => t.Id).ToArray());
        }

        [Fact]
        public void ATimeboxCreatedUnderALeafGoesToTheTopLevel()
        {
            var leaf = Leaf();
            Assert.Equal(0, Leaf(leaf.Id).ParentId);
            Assert.Equal(2, Timeboxes.GetTimeboxes(0).Count);
        }

        [Fact]
        public void UpdateTimeboxRenamesAndRedates()
        {
            var tb = Leaf();
            tb.Title = "Checkout";
            tb.Objective = "Pay by card";
            tb.StartDate = tb.StartDate.AddDays(7);
            tb.EndDate = tb.EndDate.AddDays(7);
            Timeboxes.UpdateTimebox(tb);
            var read = Timeboxes.GetTimebox(tb.Id);
            Assert.Equal("Checkout", read.Title);
            Assert.Equal("Pay by card", read.Objective);
            Assert.Equal(tb.StartDate, read.StartDate);
            Assert.Equal(tb.EndDate, read.EndDate);
        }

        [Fact]
        public void AnEndBeforeTheStartIsRefused()
        {
            var tb = Leaf();
            var start = tb.StartDate;
            tb.EndDate = start.AddDays(-3);
            tb.StartDate = start.AddDays(-2);
            Assert.Throws<DateSenseCheckException>(() => Timeboxes.UpdateTimebox(tb));
        }

        [Fact]
        public void ReparentingMovesTheTimeboxAndWidensTheNewParent()
        {
            var a = Timeboxes.CreateNewTimebox(TimeboxType.COMPOSITE, 0);
            var b = Timeboxes.CreateNewTimebox(TimeboxType.COMPOSITE, 0);
            var leaf = Leaf(a.Id);
            leaf.EndDate = leaf.EndDate.AddDays(30);
            Timeboxes.UpdateTimebox(leaf);
            leaf = Timeboxes.GetTimebox(leaf.Id);
            leaf.ParentId = b.Id;
            Timeboxes.UpdateTimebox(leaf);
            Assert.Empty(Timeboxes.GetTimeboxes(a.Id));
            Assert.Equal(leaf.Id, Timeboxes.GetTimeboxes(b.Id).Single().Id);
            Assert.Equal(leaf.EndDate, Timeboxes.GetTimebox(b.Id).EndDate);
        }

        [Fact]
        public void ATimeboxCannotMoveUnderALeafOrItsOwnChild()
        {
            var comp = Timeboxes.CreateNewTimebox(TimeboxType.COMPOSITE, 0);
            var child = Timeboxes.CreateNewTimebox(TimeboxType.COMPOSITE, comp.Id);
            var leaf = Leaf();
            var moved = Timeboxes.GetTimebox(leaf.Id);
            moved.ParentId = Leaf().Id;
            Assert.Throws<ParentTimeboxNotCompositeException>(() => Timeboxes.UpdateTimebox(moved));
            comp.ParentId = child.Id;
            Assert.Throws<TimeboxHierarchyClosedLoopException>(() => Timeboxes.UpdateTimebox(comp));
        }

        [Fact]
        public void DeletingATimeboxDeletesItsSubtree()
        {
            var comp = Timeboxes.CreateNewTimebox(TimeboxType.COMPOSITE, 0);
            var leaf = Leaf(comp.Id);
            var task = NewTask(leaf.Id, "Design", 1);
            NewTask(leaf.Id, "Build", 2, task.Id);
            var keep = Leaf();
            Timeboxes.DeleteTimebox(comp.Id);
            Assert.Equal(keep.Id, Timeboxes.CascadedGetTimeboxes(0).Single().Id);
            Assert.Null(Timeboxes.GetTimebox(leaf.Id));
            Assert.Null(Tasks.GetTask(task.Id));
            Assert.Empty(Tasks.CascadedGetTasks(0));
        }

        [Fact]
        public void WorkingDaysAreKeptAndCounted()
        {
            var tb = Leaf();                                  // two weeks from a Monday, Mon-Fri working
            Assert.Equal(10, Timeboxes.GetTimeboxMetrics(tb.Id).WorkingDayCount);
            var wd = Timeboxes.GetTimeboxWorkingDays(tb.Id);
            var holiday = tb.StartDate.AddDays(2);
            var outside = tb.EndDate.AddDays(5);
            Timeboxes.UpdateTimeboxWorkingDays(new TimeboxWorkingDaysDTO(tb.Id, new WorkingWeek("1111110"),
                new List<DateTime>(wd.NonWorkingDays) { holiday, outside }));
            wd = Timeboxes.GetTimeboxWorkingDays(tb.Id);
            Assert.Equal("1111110", wd.WorkingWeek.ToString());
            Assert.Contains(holiday, wd.NonWorkingDays);
            Assert.DoesNotContain(outside, wd.NonWorkingDays);
            Assert.Equal(10, Timeboxes.GetTimeboxMetrics(tb.Id).WorkingDayCount);   // one Saturday more, one holiday less
        }

        [Fact]
        public void MetricsReportLoadAndMustsAgainstTheCutoffs()
        {
            var tb = Leaf();
            var ann = Resources.CreateNewResource(new ResourceDTO("Ann"));
            var rc = Resources.CreateNewResourceCommitment(ann.Id, tb.Id);   // 10 days
            var must = NewTask(tb.Id, "Must", 6);
            var could = NewTask(tb.Id, "Could", 3);
            could.MoSCoW = MoSCoW.COULD;
            Tasks.UpdateTask(could, null);
            Tasks.AssignResourceCommitment(must.Id, rc.Id);
            Tasks.AssignResourceCommitment(could.Id, rc.Id);

            var m = Timeboxes.GetTimeboxMetrics(tb.Id);
            Assert.Equal(90, m.Progress, 6);
            Assert.Equal(TimeboxMetricStatus.WARNING, m.ProgressStatus);
            Assert.Equal(100.0 * 6 / 9, m.Pressure, 6);
            Assert.Equal(TimeboxMetricStatus.WARNING, m.PressureStatus);

            could.InitialEstimate = 6;
            Tasks.UpdateTask(could, null);
            Assert.Equal(TimeboxMetricStatus.CRITICAL, Timeboxes.GetTimeboxMetrics(tb.Id).ProgressStatus);
            Assert.Equal(TimeboxMetricStatus.NORMAL, Timeboxes.GetTimeboxMetrics(tb.Id).PressureStatus);
        }

        [Fact]
        public void ALeafClosesOnlyWhenItsTasksAreClosedAndReopens()
        {
            var tb = Leaf();
            var task = NewTask(tb.Id, "Test", 1);
            Timeboxes.ChangeTimeboxState(tb.Id, TimeboxStatus.LIVE);
            Assert.Throws<TasksNotAllClosedException>(() => Timeboxes.ChangeTimeboxState(tb.Id, TimeboxStatus.CLOSED));
            Assert.Equal(TimeboxStatus.LIVE, Timeboxes.GetTimebox(tb.Id).Status);

            task.Closed = true;
            Tasks.UpdateTask(task, null);
            Timeboxes.ChangeTimeboxState(tb.Id, TimeboxStatus.CLOSED);
            Assert.Equal(TimeboxStatus.CLOSED, Timeboxes.GetTimebox(tb.Id).Status);
            Assert.Throws<TaskAddedToClosedTimeboxException>(() => Tasks.CreateNewTask(tb.Id, 0, TaskType.TASK));

            Timeboxes.ChangeTimeboxState(tb.Id, TimeboxStatus.LIVE);
            Assert.Equal(TimeboxStatus.LIVE, Timeboxes.GetTimebox(tb.Id).Status);
        }
    }
}
