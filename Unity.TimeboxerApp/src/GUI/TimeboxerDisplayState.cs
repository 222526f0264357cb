using System.Collections.Generic;
using Crownwood.DotNetMagic.Common;

namespace Unity.TimeboxerApp.GUI
{
    /// <summary>
    /// The shown and selected timebox, task and resource commitment and the display style, shared by
    /// the screens of the main window. Each change is told to every attached observer.
    /// </summary>
    public class TimeboxerDisplayState : IDisplayState
    {
        /// <summary>
        /// UpdateDisplayState takes no argument, so observers read LastChangedEntity to learn which
        /// of these changed.
        /// </summary>
        public enum ChangedEntity
        {
            DISPLAY_STYLE,
            DISPLAYED_TIMEBOX,
            SELECTED_TIMEBOX,
            TASK,
            RESOURCE_COMMITMENT
        }

        private List<IDisplayStateObserver> _observers = new List<IDisplayStateObserver>();
        private ChangedEntity _lastChangedEntity;
        private VisualStyle _displayStyle = VisualStyle.Office2003;
        private int _displayedTimeboxId;
        private int _selectedTimeboxId;
        private int _selectedTaskId;
        private int _selectedResourceCommitmentId;

        /// <summary>
        /// Duplicates are kept: an observer attached twice is told twice, and List.Remove in Detach
        /// drops one entry per call.
        /// </summary>
        public void Attach(IDisplayStateObserver observer)
        {
            _observers.Add(observer);
        }

        public void Detach(IDisplayStateObserver observer)
        {
            _observers.Remove(observer);
        }

        public ChangedEntity LastChangedEntity
        {
            get { return _lastChangedEntity; }
        }

        public VisualStyle DisplayStyle
        {
            get { return _displayStyle; }
            // Every set notifies, even when the value is unchanged.
            set { _displayStyle = value; Changed(ChangedEntity.DISPLAY_STYLE); }
        }

        public int DisplayedTimeboxId
        {
            get { return _displayedTimeboxId; }
            set { _displayedTimeboxId = value; Changed(ChangedEntity.DISPLAYED_TIMEBOX); }
        }

        public int SelectedTimeboxId
        {
            get { return _selectedTimeboxId; }
            set { _selectedTimeboxId = value; Changed(ChangedEntity.SELECTED_TIMEBOX); }
        }

        public int SelectedTaskId
        {
            get { return _selectedTaskId; }
            set { _selectedTaskId = value; Changed(ChangedEntity.TASK); }
        }

        public int SelectedResourceCommitmentId
        {
            get { return _selectedResourceCommitmentId; }
            set { _selectedResourceCommitmentId = value; Changed(ChangedEntity.RESOURCE_COMMITMENT); }
        }

        private void Changed(ChangedEntity entity)
        {
            // Recorded before any observer runs, so each one reads the entity of this change.
            _lastChangedEntity = entity;
            // A copy, since observers may attach or detach while being told.
            foreach (IDisplayStateObserver observer in _observers.ToArray())
            {
                observer.UpdateDisplayState();
            }
        }
    }
}
