namespace Unity.MVC
{
	/// <summary>
	/// 
	///  This is the class which is the Base of all the controllers.
	///  A super class to be specified in parenthesis while deriving 
	///  the concrete(purposeful) controllers.
	/// </summary>
	abstract public class AbstractController : IController
	{
		#region Data
		private IModel		model;
		private IView		view;
		private string		context;
		#endregion
		#region Operations
		/// <summary>
		/// Each concrete controller decides how its view is displayed.
		/// </summary>
		abstract public void	ShowView();
		/// <summary>
		/// These setters only store references and do not link the model and view to each other or
		/// register listeners.
		/// </summary>
		public void SetModel( IModel model )
		{
			this.model = model;
		}
		public void SetView( IView view )
		{
			this.view = view;
		}
		public IView GetView()
		{
			return view;
		}
		public IModel GetModel()
		{
			return model;
		}
		public void SetContext(string context)
		{
			this.context = context;
		}
		public string GetContext()
		{
			return context;
		}
		#endregion
		#region Constructor
		protected AbstractController()
		{
		}
		#endregion
	}
}
