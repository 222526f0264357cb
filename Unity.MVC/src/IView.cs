/*
 * View contract: a model listener that holds its model and controller.
 */
namespace Unity.MVC
{
	public interface IView : IModelListener
	{
		IController GetController();
		IModel GetModel();
		void SetModel(IModel model);
		void SetController(IController controller);
	}
}
