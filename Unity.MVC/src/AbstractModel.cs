/*
 * Keeps a list of listeners and, on each NotifyChanged, calls every listener's ModelChanged,
 * raising a progress event after each one and then one completion event. The constructor
 * subscribes no-op handlers to both events so they can be invoked without null checks.
 * SuppressNotification skips the listener calls but not the completion event.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Runtime.CompilerServices;

namespace Unity.MVC
{
	public class AbstractModel : IModel, IMVCProgressNotifier
	{
        #region MVC Progress Events
        /// <summary>
        /// Backing delegates for the two events; NotifyChanged invokes them directly, which relies
        /// on the constructor's handlers keeping them non-null.
        /// </summary>
        private MVCListenerUpdatedHandler _MVCListenerUpdatedEvent;
        private EventHandler _mvcListenerUpdatingCompleteEvent;
        public event MVCListenerUpdatedHandler ListenerUpdated
        {
            // Synchronized on an instance accessor locks the instance, so concurrent subscriptions
            // don't lose each other's delegate updates.
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            add { _MVCListenerUpdatedEvent += value; }
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            remove { _MVCListenerUpdatedEvent -= value; }
        }
        public event EventHandler ListenerUpdatingComplete
        {
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            add { _mvcListenerUpdatingCompleteEvent += value; }
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            remove { _mvcListenerUpdatingCompleteEvent -= value; }
        }
        #endregion
        private IList	modelListeners = new ArrayList();
        private bool _suppressNotification;

        #region Constructor, Destructor
        public AbstractModel()
		{
            // Without these no-op subscriptions, the first NotifyChanged with no outside
            // subscribers would throw a NullReferenceException.
            _MVCListenerUpdatedEvent += new MVCListenerUpdatedHandler(AbstractModel_ListenerUpdated);
            _mvcListenerUpdatingCompleteEvent += new EventHandler(AbstractModel_ListenerUpdatingComplete);
		}

        void AbstractModel_ListenerUpdatingComplete(object sender, EventArgs e){
        }

        void AbstractModel_ListenerUpdated(object sender, MVCListenerUpdatedEventArgs e){
        }
        #endregion
		#region IModel Interface Implementation
		public virtual void NotifyChanged(ModelChangeType changeType)
		{
			// NONE returns before anything else, so it fires neither the per-listener
			// progress event nor the completion event.
			if(changeType == ModelChangeType.NONE)
				return;
			// A snapshot, so listeners that register or remove listeners inside ModelChanged don't
			// disturb the loop; such changes apply from the next notification.
			ArrayList copiedListeners = new ArrayList(modelListeners);
            if (!_suppressNotification)
            {
                // Progress is raised after each listener runs, with a zero-based index; for three
                // listeners the events carry (0,3), (1,3), (2,3).
                for( int i=0; i<copiedListeners.Count; i++)
                {
                    IModelListener modelListener = (IModelListener)copiedListeners[i];
                    modelListener.ModelChanged(changeType);
                    _MVCListenerUpdatedEvent(this, new MVCListenerUpdatedEventArgs(i, copiedListeners.Count));
                }
            }
            // Raised even when notification is suppressed or no listeners exist.
            _mvcListenerUpdatingCompleteEvent(this, new System.EventArgs());
		}
		public virtual void RegisterListener(IModelListener modelListener)
		{
			// Duplicates aren't checked, so a listener added twice is called twice per change.
			modelListeners.Add(modelListener);
		}
		public virtual void RemoveListener(IModelListener modelListener)
		{
			// ArrayList.Remove drops only the first matching entry and does nothing if the
			// listener is absent.
			modelListeners.Remove(modelListener);
		}
        public bool SuppressNotification
        {
            get
            {
                return _suppressNotification;
            }
            set
            {
                _suppressNotification = value;
            }
        }
        #endregion
    }

    /// <summary>
    /// Carries the index of the listener just updated and the total count for that pass.
    /// </summary>
    public class MVCListenerUpdatedEventArgs : System.EventArgs
    {
        private int _listenerIdx;
        private int _listenerCount;

        public MVCListenerUpdatedEventArgs(int listenerIdx, int listenerCount)
        {
            _listenerIdx = listenerIdx;
            _listenerCount = listenerCount;
        }

        public int ListenerIdx
        {
            get
            {
                return _listenerIdx;
            }
            set
            {
                _listenerIdx = value;
            }
        }

        public int ListenerCount
        {
            get
            {
                return _listenerCount;
            }
            set
            {
                _listenerCount = value;
            }
        }
    }
}
