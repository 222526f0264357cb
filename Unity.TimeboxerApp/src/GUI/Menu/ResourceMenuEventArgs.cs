/*
 * Menu event data for a resource; ResourceId reads and writes the base class's _id, which the
 * constructor fills.
 */
using Unity.TimeboxerApp.GUI.Menu;

namespace Unity.TimeboxerApp.GUI.Menu {
	public class ResourceMenuEventArgs : TimeboxerMenuEventArgs {

		// constructor
		public ResourceMenuEventArgs (int resourceId) : base (resourceId) { }

		public int ResourceId {
			get {return this._id;}
			set {this._id = value;}
        }
        
    }  // ResourceMenuEventArgs

}  // Menu namespace
