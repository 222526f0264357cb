using System.Linq;
using Unity.TimeboxerCore.DTO;
using Unity.TimeboxerCore.Exceptions;
using Xunit;

namespace Timeboxer.Tests
{
    public class CoreTaskTests : CoreTestBase
    {
        [Fact]
        public void TasksAndRequirementsAreCreatedAndUpdated()
        {
            var tb = Leaf();
            var req = Tasks.CreateNewTask(tb.Id, 0, TaskType.REQUIREMENT);
            req.Name = "Customers can pay";
            req.MoSCoW = MoSCoW.SHOULD;
            req.InitialEstimate = 4;
            Tasks.UpdateTask(req, null);
            var read = Tasks.GetTask(req.Id);
            Assert.Equal(TaskType.REQUIREMENT, read.TaskType);
            Assert.Equal("Customers can pay", read.Name);
            Assert.Equal(MoSCoW.SHOULD, read.MoSCoW);
            Assert.Equal(4, read.InitialEstimate);
            read.Closed = true;
            Tasks.UpdateTask(read, null);
            Assert.True(Tasks.GetTask(req.Id).Closed);
        }

        [Fact]
        public void AWontTaskIsSuspended()
        {
            var task = NewTask(Leaf().Id, "Gift cards", 2);
            task.MoSCoW = MoSCoW.WONT;
            Tasks.UpdateTask(task, null);
            Assert.True(Tasks.GetTask(task.Id).Suspended);
        }

        [Fact]
        public void NestedTasksDeriveTheirEstimateAndCascade()
        {
            var tb = Leaf();
            var parent = NewTask(tb.Id, "Checkout", 0);
            var a = NewTask(tb.Id, "Basket", 2, parent.Id);
            NewTask(tb.Id, "Payment", 3, parent.Id);
            NewTask(tb.Id, "Card form", 1, a.Id);
            parent = Tasks.GetTask(parent.Id);
            Assert.True(parent.IsDerived);
            Assert.Equal(4, parent.InitialEstimate);            // Card form (1) + Payment (3)
            Assert.Equal(new[] { parent.Id }, Tasks.GetTasks(tb.Id, 0).Select(t => t.Id).ToArray());
            Assert.Equal(2, Tasks.GetTasks(tb.Id, parent.Id).Count);
            Assert.Equal(4, Tasks.CascadedGetTasks(tb.Id).Count);
        }

        [Fact]
        public void ATaskCannotBecomeItsOwnDescendantsChild()
        {
            var tb = Leaf();
            var parent = NewTask(tb.Id, "Parent", 0);
            var child = NewTask(tb.Id, "Child", 1, parent.Id);
            parent.ParentTaskId = child.Id;
            Assert.Throws<TaskHierarchyClosedLoopException>(() => Tasks.UpdateTask(parent, null));
        }

        [Fact]
        public void DeletingATaskRemovesItAndItsAllocations()
        {
            var tb = Leaf();
            var task = NewTask(tb.Id, "Spike", 2);
            var rc = Resources.CreateNewResourceCommitment(Resources.CreateNewResource(new ResourceDTO("Bob")).Id, tb.Id);
            Tasks.AssignResourceCommitment(task.Id, rc.Id);
            Tasks.DeleteTask(task.Id);
            Assert.Null(Tasks.GetTask(task.Id));
            Assert.Empty(Tasks.GetTasks(tb.Id));
            Assert.Equal(0, Resources.GetResourceCommitment(rc.Id).DurationAllocated);
        }

        [Fact]
        public void SplittingATaskMakesInvestigateRefineConsolidateChildren()
        {
            var tb = Leaf();
            var task = NewTask(tb.Id, "Search", 3);
            Tasks.SplitTaskIntoIRC(task);
            var stages = Tasks.GetTasks(tb.Id, task.Id);
            Assert.Equal(new[] { DsdmStage.INVESTIGATE, DsdmStage.REFINE, DsdmStage.CONSOLIDATE }, stages.Select(t => t.DSDMStage).ToArray());
            Assert.All(stages, t => Assert.Equal("Search", t.Name));
            Assert.True(Tasks.GetTask(task.Id).IsDerived);
            Assert.Throws<CantSplitDSDMTaskException>(() => Tasks.SplitTaskIntoIRC(stages[0]));
        }

        [Fact]
        public void CustomAttributesHoldAValuePerTask()
        {
            var task = NewTask(Leaf().Id, "Report", 1);
            var points = Tasks.CreateNewCustomTaskAttribute("Points", typeof(int));
            Assert.Equal("Points", Tasks.GetCustomTaskAttributes().Single().Name);

            var value = Tasks.GetCTAValue(task.Id, points.Id);        // created with the default
            Assert.Equal(0, value.Value);
            value.Value = 8;
            Tasks.UpdateCTAValue(value);
            Assert.Equal(8, Tasks.GetCTAValue(value.Id).Value);
            Assert.Equal(value.Id, Tasks.GetCTAValues(task).Single().Id);
            Assert.Equal(value.Id, Tasks.GetCTAValues(points).Single().Id);

            points.Name = "Story points";
            Tasks.UpdateCustomTaskAttribute(points);
            Assert.Equal("Story points", Tasks.GetCustomTaskAttributes().Single().Name);
            Tasks.DeleteCustomTaskAttribute(points.Id);
            Leaf();                                                    // the next flush
            Assert.Empty(Tasks.GetCustomTaskAttributes());
        }
    }
}
