/*
 * Holds one message entry; the parameterless constructor and the public read-write properties
 * marked XmlElement let XmlSerializer build entries from child elements of the messages file.
 */
using System.Xml.Serialization;

namespace UniError
{
	public class UniMessage
	{
		#region Private Members

		private string	_msgID;
		private string	_cause;
		private string	_tip;
		private string	_resultOfError;


		#endregion

		#region Constructors

		public UniMessage()
		{
			// Default Constructor
		}

		public UniMessage (string msgID, string cause, string tip, string resultOfError)
		{
			_msgID				= msgID;
			_cause				= cause;
			_tip				= tip;
			_resultOfError		= resultOfError;
		}
		#endregion

		#region Properties

		[XmlElement()]
		public string MsgID 
		{
			get {return _msgID;}
			set {_msgID = value;}
		}
		
		/// <summary>
		/// The handler passes Cause, Tip and ResultOfError through String.Format with the
		/// exception's Args, so literal braces here must be doubled.
		/// </summary>
		[XmlElement()]
		public string Cause 
		{
			get {return _cause;}
			set {_cause = value;}
		}
		
		[XmlElement()]
		public string Tip 
		{
			get {return _tip;}
			set {_tip = value;}
		}
		
		[XmlElement()]
		public string ResultOfError 
		{
			get {return _resultOfError;}
			set {_resultOfError = value;}
		}
		#endregion

	}
}
