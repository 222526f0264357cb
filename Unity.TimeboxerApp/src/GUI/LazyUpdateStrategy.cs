/*
 * Holds back refreshes for a view whose timebox is not the one on show. On a change notice for the
 * displayed timebox it updates the view at once; for any other timebox it only records the largest
 * change type seen. UpdateDisplayState later applies that pending change, and Dispose detaches the
 * observer that the constructor attached.
 */
using Unity.MVC;

namespace Unity.TimeboxerApp.GUI
{
    public class LazyUpdateStrategy : IDisplayStateObserver, System.IDisposable
    {
        private ILazilyUpdatingView _theView;
        private TimeboxerDisplayState _displayState;
        private ModelChangeType _changeTypeToApply;

        public LazyUpdateStrategy(ILazilyUpdatingView view, TimeboxerDisplayState displayState)
        {
            _changeTypeToApply = ModelChangeType.NONE;
            _theView = view;
            _displayState = displayState;
            // The display state keeps this observer until Dispose detaches it.
            _displayState.Attach(this);
        }

        #region IDisplayStateObserver implementation
        public void NotifiedOfChange(ModelChangeType changeType)
        {
            if (_theView.TimeboxId == _displayState.DisplayedTimeboxId)
            {
                _theView.UpdateView(changeType);
                // The direct update replaces whatever change was pending.
                _changeTypeToApply = ModelChangeType.NONE;
            }
            else
            {
                // Because enum values are compared, a later smaller change never overwrites a
                // larger pending one.
                if (changeType > _changeTypeToApply)	// save biggest update type
                    _changeTypeToApply = changeType;
            }
        }
        #endregion

        public void Dispose()
        {
            _displayState.Detach(this);
        }

        public void UpdateDisplayState()
        {
            if (_theView.TimeboxId == _displayState.DisplayedTimeboxId)
            {
                ModelChangeType changeTypeToApply = _changeTypeToApply;

                if (_changeTypeToApply != ModelChangeType.NONE)
                {
                    // The pending type is cleared before the view updates, so the local copy
                    // carries the value to apply.
                    _changeTypeToApply = ModelChangeType.NONE;
                    _theView.UpdateView(changeTypeToApply);
                }
            }
        }

    }

}
