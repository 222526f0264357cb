/*
 * Callback that a model invokes on each registered listener with the change type.
 */
namespace Unity.MVC
{
	public interface IModelListener
	{
		void ModelChanged(ModelChangeType changeType);
	}
}
