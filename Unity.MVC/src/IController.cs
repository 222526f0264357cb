/*
 * Controller contract: holds a model, view and context string, and shows the view.
 */
using System.Windows.Forms;

namespace Unity.MVC {
	public interface IController
	{
		void SetModel(IModel model);
		void SetView(IView view);
		void ShowView();

		IView GetView();
		IModel GetModel();
		void SetContext(string context);
		string GetContext();
	}
}
