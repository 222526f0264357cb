using System.Linq;
using Unity.TimeboxerCore;
using Unity.TimeboxerCore.DTO;
using Unity.TimeboxerCore.Exceptions;
using Xunit;

namespace Timeboxer.Tests
{
    public class CoreResourceTests : CoreTestBase
    {
        [Fact]
        public void ResourcesAreCreatedRenamedAndSoftDeleted()
        {
            var ann = Resources.CreateNewResource(new ResourceDTO("Ann"));
            Assert.Throws<ResourceAlreadyExistsException>(() => Resources.CreateNewResource(new ResourceDTO("Ann")));
            ann.FullName = "Ann Lee";
            Resources.UpdateResource(ann);
            Assert.Equal("Ann Lee", Resources.GetResource(ann.Id).FullName);
            Assert.Equal("Ann Lee", Resources.CascadedGetResources(0).Single().FullName);

            Resources.DeleteResource(ann.Id);
            Assert.Null(Resources.GetResource("Ann Lee"));
            Assert.Empty(Resources.CascadedGetResources(0));
            Assert.NotNull(Resources.GetResource(ann.Id));
        }

        [Fact]
        public void ACommitmentIsGotOrCreatedWithTheWorkingDaysAsAvailability()
        {
            var tb = Leaf();
            var ann = Resources.CreateNewResource(new ResourceDTO("Ann"));
            var rc = Resources.CreateNewResourceCommitment(ann.Id, tb.Id);
            Assert.Equal(10, rc.Availability);
            Assert.Equal(rc.Id, Resources.CreateNewResourceCommitment(ann.Id, tb.Id).Id);
            Assert.Equal(rc.Id, Resources.GetResourceCommitment(tb.Id, ann.Id).Id);
            Assert.Equal(ann.Id, Resources.CascadedGetResources(tb.Id).Single().Id);

            rc.Availability = 4;
            Resources.UpdateResourceCommitment(rc);
            Assert.Equal(4, Resources.GetResourceCommitment(rc.Id).Availability);
            Resources.DeleteResourceCommitment(rc.Id);
            Assert.Empty(Resources.GetResourceCommitments(Timeboxes.GetTimebox(tb.Id)));
        }

        [Fact]
        public void AllocationsSpreadTheEstimateAndTakeActuals()
        {
            var tb = Leaf();
            var task = NewTask(tb.Id, "Build", 4);
            var ann = Resources.CreateNewResource(new ResourceDTO("Ann"));
            var bob = Resources.CreateNewResource(new ResourceDTO("Bob"));
            Tasks.UpdateTask(task, new[] { ann, bob });             // commits both to the timebox
            var allocs = Resources.GetResourceCommitmentTaskAllocations(task);
            Assert.Equal(2, allocs.Count);
            Assert.All(allocs, a => Assert.Equal(2, a.ActualDurationRemaining));
            Assert.Equal(2, Resources.GetResourceCommitments(task.Id).Count);

            var a0 = allocs[0];
            a0.ActualDurationWorked = 1.234;
            a0.ActualDurationRemaining = 0.5;
            Resources.UpdateResourceCommitmentTaskAllocation(a0);
            var read = Resources.GetResourceCommitmentTaskAllocation(task.Id, a0.ResourceCommitmentId);
            Assert.Equal(1.23, read.ActualDurationWorked);
            Assert.Equal(0.5, read.ActualDurationRemaining);
            Assert.Equal(TBCoreDate.GetInstance().Today, Resources.GetResourceCommitment(a0.ResourceCommitmentId).TaskAllocsLastUpdated);

            Tasks.UnassignResourceCommitment(task.Id, a0.ResourceCommitmentId);
            Assert.Single(Resources.GetResourceCommitmentTaskAllocations(task));
        }

        [Fact]
        public void ImportCreatesTasksAndAsksForUnknownResources()
        {
            var tb = Leaf();
            Resources.CreateNewResource(new ResourceDTO("Ann"));
            string asked = null;
            Resources.AddingResource += (s, e) => { asked = e.ShortName; Resources.CreateNewResource(new ResourceDTO(e.ShortName)); };
            Model.GetDataTransferFacade().ImportTasksFromString("Login\t2\tM\tAnn,Cy\r\nHelp page\t1.5\tc\r\n", tb.Id);
            Model.GetDataTransferFacade().ImportTasksFromString("Review\t1\tS\tCy, Ann\r\n", tb.Id);   // a space after the comma, as typed

            Assert.Equal("Cy", asked);
            var tasks = Tasks.GetTasks(tb.Id);
            var login = tasks.Single(t => t.Name == "Login");
            Assert.Equal(2, login.InitialEstimate);
            Assert.Equal(2, Resources.GetResourceCommitmentTaskAllocations(login).Count);
            Assert.Equal(MoSCoW.COULD, tasks.Single(t => t.Name == "Help page").MoSCoW);
            Assert.Equal(2, Resources.GetResourceCommitmentTaskAllocations(tasks.Single(t => t.Name == "Review")).Count);
        }

        [Theory]
        [InlineData("Login\tsoon\tM")]
        [InlineData("Login\t2\tX")]
        [InlineData("Login\t2\tW\tAnn")]
        public void AnInvalidImportIsRefusedWhole(string row)
        {
            var tb = Leaf();
            Assert.Throws<TaskImportValidationException>(() =>
                Model.GetDataTransferFacade().ImportTasksFromString("Fine\t1\tM\r\n" + row, tb.Id));
            Assert.Empty(Tasks.GetTasks(tb.Id));
        }
    }
}
