using System;
using System.Windows.Forms;

namespace UniError
{
	/// <summary>
	/// Contract for the dialog used by UniErrorHandler. Implementations must also be Forms, because
	/// the handler calls ShowDialog through a cast.
	/// </summary>
	public interface IUniErrorDialog
	{
		#region Public Properties

		/// <summary>
		/// Get or set MsgID property that uniquely identifies the message
		/// </summary>
		string MsgID 
		{
			get;set; 
		}

		/// <summary>
		/// Cause of the error
		/// </summary>
		string Cause 
		{
			set;get;
		}

		/// <summary>
		/// Get or set Tip property of the dialog
		/// </summary>
		string Tip 
		{
			get;set; 
		}
		/// <summary>
		/// Get or set ResultOfError property of the dialog
		/// </summary>
		string ResultOfError 
		{
			get;set;
		}

		/// <summary>
		/// Get or set Exception property of the dialog
		/// </summary>
		Exception Exception 
		{
			get; set;
		}

		#endregion


	}
}
