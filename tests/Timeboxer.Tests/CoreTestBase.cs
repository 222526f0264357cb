using System;
using System.Collections.Generic;
using System.IO;
using Unity.TimeboxerCore;
using Unity.TimeboxerCore.DTO;

namespace Timeboxer.Tests
{
    /// <summary>A model on a new project from the template, as the program builds it; temp project files are removed.</summary>
    public abstract class CoreTestBase : IDisposable
    {
        protected readonly TimeboxerModel Model;
        private readonly List<string> _files = new List<string>();

        protected CoreTestBase()
        {
            TimeboxerConfiguration.TimeboxAlertCutoffs = new TimeboxAlertCutoffs(80, 100, 60, 80);
            Model = new TimeboxerModel();
        }

        protected TimeboxerModel.TimeboxFacade Timeboxes => Model.GetTimeboxFacade();
        protected TimeboxerModel.TaskFacade Tasks => Model.GetTaskFacade();
        protected TimeboxerModel.ResourceFacade Resources => Model.GetResourceFacade();

        protected string TempTbx()
        {
            string f = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".tbx");
            _files.Add(f);
            _files.Add(f + ".tbxbak");
            return f;
        }

        protected TimeboxDTO Leaf(int parentId = 0) => Timeboxes.CreateNewTimebox(TimeboxType.LEAF, parentId);

        protected TaskDTO NewTask(int timeboxId, string name, double estimate, int parentTaskId = 0)
        {
            TaskDTO t = Tasks.CreateNewTask(timeboxId, parentTaskId, TaskType.TASK);
            t.Name = name;
            t.InitialEstimate = estimate;
            Tasks.UpdateTask(t, null);
            return Tasks.GetTask(t.Id);
        }

        public void Dispose()
        {
            foreach (string f in _files) File.Delete(f);
        }
    }
}
