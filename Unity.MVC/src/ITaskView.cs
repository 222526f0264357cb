/*
 * Declares a single HideView operation for views.
 */
using Unity.MVC;
using Crownwood.DotNetMagic.Docking;

namespace Unity.MVC
{
	public interface ITaskView
	{
		void HideView();
	}
}
