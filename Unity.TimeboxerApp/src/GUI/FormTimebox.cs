using System;
using System.Windows.Forms;
using Unity.WidgitLibrary;

namespace Unity.TimeboxerApp.GUI
{
    /// <summary>
    /// The window of one timebox inside the main form, holding its project, composite or leaf view.
    /// The active window's timebox is the displayed one, and the displayed timebox's window is the active one.
    /// </summary>
    public class FormTimebox : FormBase, IDisplayStateObserver
    {
        private int _timeboxId;
        private TimeboxerDisplayState _displayState;

        public FormTimebox(TimeboxView view, int timeboxId, TimeboxerDisplayState displayState)
        {
            _timeboxId = timeboxId;
            _displayState = displayState;
            Style = displayState.DisplayStyle;
            ClientSize = view.Size;
            view.Dock = DockStyle.Fill;
            Controls.Add(view);
            displayState.Attach(this);
        }

        public int TimeboxId
        {
            get { return _timeboxId; }
        }

        protected override void OnActivated(EventArgs e)
        {
            base.OnActivated(e);
            if (_displayState.DisplayedTimeboxId != _timeboxId)
                _displayState.DisplayedTimeboxId = _timeboxId;
        }

        public void UpdateDisplayState()
        {
            if (_displayState.LastChangedEntity == TimeboxerDisplayState.ChangedEntity.DISPLAYED_TIMEBOX && _displayState.DisplayedTimeboxId == _timeboxId)
                Activate();
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            _displayState.Detach(this);
            base.OnFormClosed(e);
        }
    }
}
