#region Imports


  using Alnonix.Controls;
  
#endregion

namespace Alnonix.SftTreeNET {
	/// <summary>
	/// Binds the shared licence validation to the SftTree control type.
	/// </summary>
	internal class Alnonix_SftTree_LicenseProvider:AlnonixLicenseProvider {
		public Alnonix_SftTree_LicenseProvider():base(typeof(SftTree)) {}
	}
}
