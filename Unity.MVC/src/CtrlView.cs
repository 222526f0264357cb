/*
 * A UserControl-based view that holds the model and controller it is given; ModelChanged does
 * nothing here and is meant to be overridden. On disposal it removes itself from its model's
 * listeners, if a model was set, so the model stops calling a disposed control.
 */
using System.Windows.Forms;
using System.Drawing;

namespace Unity.MVC
{
	/// <summary>
	/// View class implemented using UserControl. This is the deprecated version of FormView, for implementing
	/// views without implementing Task.
	/// </summary>
	public class CtrlView : UserControl, IView, IModelListener
	{
		private IModel	model;
		private IController controller;
		#region Constructor, Destructor
		public CtrlView()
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
		public void SetModel( IModel model )
		{
			this.model = model;
		}
		public void SetController( IController controller )
		{
			this.controller = controller;
		}
		#endregion
		#region IModelListener Implementation(L)
		public virtual void ModelChanged(ModelChangeType changeType)
		{
        }
		#endregion
		#region Informal Macro Code
        private void InitializeComponent()
		{
			this.SuspendLayout();
			//
			// CtrlView
			//
			this.BackColor = System.Drawing.Color.Transparent;
			this.Name = "CtrlView";
			this.ResumeLayout(false);
		}
		#endregion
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
