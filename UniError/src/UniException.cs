using System;

namespace UniError
{
	/// <summary>
	/// UniException can be used by apps and components to throw exceptions.  
	/// This class has fields containing information about the errors, and references can  
	/// be made to an XML file (should the application use the UniErrorHandler.LoadMessages() method) 
	/// containing the error messages. Use of the XML file is optional.
	/// </summary>
	public class UniException : ApplicationException
	{
		#region Enums

		/// <summary>
		/// Category and Action are only stored on the exception; the handler shown never reads
		/// them.
		/// </summary>
		public enum Category
			{System, Resource, Data, User, Program, Bug, APPLICATION_ERROR}

		public enum Action
			{Abort, Reinit, Terminate, ACTION}
		#endregion

		#region Private Members

		private string _msgID;
		private Action _action;
		private Category _category;
		private string _errorString;
		private object[] _args;

		#endregion

		#region Properties

		/// <summary>
		/// Key used to look up the matching UniMessage in the catalogue. The comparison is exact
		/// and case-sensitive.
		/// </summary>
		public string MsgID
		{
			get {return _msgID;}
		}

		/// <summary>
		/// Recommended action after the error has occurred
		/// </summary>
		public Action ActionType
		{
			get {return _action;}
		}
		
		/// <summary>
		/// Indicates error category of the error
		/// </summary>
		public Category CategoryType
		{
			get {return _category;}
		}

		/// <summary>
		///  This property is used to derive the Message property in the Exception class
		///  and is not inteneded to be set programatically.
		/// </summary>
		public string Error
		{
			get {return _errorString;}
		}
		
		/// <summary>
		/// The same arguments are reused to format the catalogue's Cause, Tip and ResultOfError, so
		/// their positions must match the placeholders in those texts.
		/// </summary>
		public object[] Args
		{
			get {return _args;}
		}

		#endregion

		#region Public Constructors

		/// <summary>
		/// Exception constructor.
		/// </summary>
		/// <param name="action">Recommended error handling.</param>
		/// <param name="category">Errer category.</param>
		/// <param name="errorString">Error message format string.</param>
		public UniException ( string msgID, Action action, Category category, string errorString, params  object[] args): base (String.Format(errorString, args))
		{
			_msgID = msgID;
			_action = action;
			_category = category;
			_errorString = errorString;
			_args = args;
		}


		#endregion
	}
}
