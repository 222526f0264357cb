using System;
using System.Windows.Forms;
using Crownwood.DotNetMagic.Forms;
using Crownwood.DotNetMagic.Controls;
using Crownwood.DotNetMagic.Docking;

namespace Unity.MVC
{
	/// <summary>
	/// This class is for the use with TASK MANAGEMENT ONLY.
	/// Since, in Task Management you need to specify a view Type while declaring a Task,
	/// it is probable that the view class be implemented using a standard UserControl, which
	/// would result in an uneeded inheritance of unused members of User Control class.
	/// In order to avoid this, this view class is implemented using the most generic container
	/// class, i.e., Window Class (Form).
	/// </summary>
	public class FormView : DotNetMagicForm
	, IView, IModelListener
	{
		#region data
		private IModel	model;
		private IController controller;
		#endregion
		#region constructor methods.
		public FormView()
		{
		}
		public IController GetController()
		{
			return controller;
		}
		public IModel GetModel()
		{
			return model;
		}
		/// <summary>
		/// Sets the model this View should listen to.
		/// </summary>
		/// <param name="model"></param>
		public void SetModel( IModel model )
		{
			this.model = model;
		}
		#endregion
        #region Macro Informal Code
		private void InitializeComponent()
		{
		}
        #endregion
        /// <summary>
		/// This functions sets the controller for the view.
		/// </summary>
		/// <param name="controller"></param>
		public void SetController( IController controller )
		{
			this.controller = controller;
		}
		#region IModelListener members
		/// <summary>
		/// Does nothing unless overridden by a derived view.
		/// </summary>
		public virtual void ModelChanged(ModelChangeType changeType)
		{
		}
		#endregion
		/// <summary>
		/// Stops the model from notifying this form after disposal. Registration is left to whoever
		/// calls RegisterListener, because SetModel does not register.
		/// </summary>
		protected override void Dispose( bool b )
		{
			if(model!=null)
			{
				model.RemoveListener(this);
			}
			base.Dispose( b );
		}
	}
}
