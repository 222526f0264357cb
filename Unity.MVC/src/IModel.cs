/*
 * Model contract: registers and removes listeners, notifies them of changes, and can suppress
 * those notifications.
 */
namespace Unity.MVC 
{
	public interface IModel : IMVCProgressNotifier
	{
        bool SuppressNotification
        {
            get;
            set;
        }

		void NotifyChanged(ModelChangeType changeType);
		void RegisterListener(IModelListener listener);
		void RemoveListener(IModelListener listener);
	}
}
