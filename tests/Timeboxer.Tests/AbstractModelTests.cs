using System.Collections.Generic;
using Unity.MVC;
using Xunit;

namespace Timeboxer.Tests
{
    public class AbstractModelTests
    {
        class Listener : IModelListener
        {
            public readonly List<ModelChangeType> Seen = new List<ModelChangeType>();
            public void ModelChanged(ModelChangeType changeType) { Seen.Add(changeType); }
        }

        [Fact]
        public void ListenersAreToldOfChangesButNotOfTheZeroMember()
        {
            AbstractModel model = new AbstractModel();
            Listener listener = new Listener();
            int completed = 0;
            model.ListenerUpdatingComplete += (s, e) => completed++;
            model.RegisterListener(listener);

            // NONE is the zero member. It reaches no listener and raises no completion, so
            // completed ends at 1, from RENAME alone.
            model.NotifyChanged(ModelChangeType.NONE);
            model.NotifyChanged(ModelChangeType.RENAME);

            Assert.Equal(new[] { ModelChangeType.RENAME }, listener.Seen.ToArray());
            Assert.Equal(1, completed);
        }

        [Fact]
        public void SuppressedOrRemovedListenersHearNothingButCompletionIsRaised()
        {
            AbstractModel model = new AbstractModel();
            Listener listener = new Listener();
            int completed = 0;
            model.ListenerUpdatingComplete += (s, e) => completed++;
            model.RegisterListener(listener);

            // Suppression and removal both silence the listener, yet ListenerUpdatingComplete
            // fires for each NotifyChanged, hence 2.
            model.SuppressNotification = true;
            model.NotifyChanged(ModelChangeType.UPDATE);
            model.SuppressNotification = false;
            model.RemoveListener(listener);
            model.NotifyChanged(ModelChangeType.UPDATE);

            Assert.Empty(listener.Seen);
            Assert.Equal(2, completed);
        }

        [Fact]
        public void ChangeTypesAreOrderedBySeverity()
        {
            // Callers compare change types by severity, so the enum's underlying values must keep
            // this order when members are added or moved.
            Assert.True(ModelChangeType.NONE < ModelChangeType.MODIFY);
            Assert.True(ModelChangeType.MODIFY < ModelChangeType.UPDATE);
            Assert.True(ModelChangeType.UPDATE < ModelChangeType.RENAME);
            Assert.True(ModelChangeType.RENAME < ModelChangeType.REFACTOR);
            Assert.True(ModelChangeType.REFACTOR < ModelChangeType.OPEN_OR_NEW_PROJECT);
            // The mixed-case members sit on the same scale as the upper-case ones.
            Assert.True(ModelChangeType.Update < ModelChangeType.Reschedule);
            Assert.True(ModelChangeType.CreateNew >= ModelChangeType.Reschedule);
        }
    }
}
