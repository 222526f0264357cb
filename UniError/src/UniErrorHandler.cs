using System;
using System.Windows.Forms;
using System.Configuration;
using System.Diagnostics;
using System.Text;
using System.Threading;

namespace UniError 
{
	/// <summary>
	/// UniErrorHandler is a centralized class with methods that will log and display 
	/// error information.  The messages displayed can be passed by an application
	/// or loaded from an XML file containing messages.  Updates to the application messages
	/// needs only updates to this XML file.
	/// </summary>
	public class UniErrorHandler : IDisposable
	{
		#region Private members

		private const string defaultTip = "Try restarting the application.  If this problem reoccurs, please contact the application provider.";
		private const string defaultResultOfError = "Press OK to contiune.";
		private System.Collections.Specialized.NameValueCollection _configSettings;
		/// <summary>
		/// Single shared instance created lazily by GetInstance; Dispose clears it so that the next
		/// call builds a new one.
		/// </summary>
		private static UniErrorHandler		_uniErrorHandler; 
		private UniMessages					_uniMessages;
		private IUniErrorDialog				_uniErrorDialog;
		private Control						_uiThreadControl;
		private bool						_displayErrors;
		private bool						_logErrors;
		private bool						_logMessages;

		#endregion


		#region Public Properties

		/// <summary>
		/// Gets or sets the actual GUI passed to UniError.
		/// </summary>
		public IUniErrorDialog ErrorDialog 
		{
			get 
			{ 
				return _uniErrorDialog; 
			}

			set
			{
				// A null value is ignored, so a dialog is always present. DisplayError casts it to
				// Form, so a replacement must derive from Form.
				if( value != null )
					_uniErrorDialog = value;
			}
		}

		/// <summary>
		/// Gets Messages property, instance of UniMessages 
		/// </summary>
		public UniMessages Messages 
		{	
			get 
			{ 
				return _uniMessages; 
			}
		}

		/// <summary>
		/// Gets or sets the handler configurable property DisplayErrors.
		/// </summary>
		public bool DisplayErrors 
		{
			get 
			{ 
				return _displayErrors; 
			}
			set 
			{ 
				_displayErrors = value; 
			}
		}

		/// <summary>
		/// Gets or sets the handler configurable property LogErrors.
		/// </summary>
		public bool LogErrors 
		{
			get 
			{ 
				return _logErrors; 
			}
			set 
			{ 
				_logErrors = value; 
			}
		}

		/// <summary>
		/// Gets or sets the handler configurable property LogMessages.
		/// </summary>
		public bool LogMessages 
		{
			get 
			{ 
				return _logMessages; 
			}
			set 
			{ 
				_logMessages = value; 
			}
		}
		

		#endregion

		#region Private constructor 

		/// <summary>
		/// Settings come from a config section named namespace/class, such as
		/// "UniError/UniErrorHandler". If the section is missing, all three switches stay false and
		/// nothing is shown or logged. If the section exists but a key is missing, ToLower throws.
		/// </summary>
		private UniErrorHandler ()
		{
			string configClassName = this.GetType().Namespace + "/" + this.GetType().Name;
			_configSettings = (System.Collections.Specialized.NameValueCollection)ConfigurationSettings.GetConfig(configClassName);

			if( _configSettings != null )
			{
				this._displayErrors = (_configSettings["DisplayErrors"].ToLower()=="true");
				this._logErrors		= (_configSettings["LogErrors"].ToLower()=="true");
				this._logMessages	= (_configSettings["LogMessages"].ToLower()=="true");
			}

			// Only exceptions on the Windows Forms UI thread reach this handler; other threads
			// need RegisterThread.
			ThreadExceptionEventHandler threadHandler = new ThreadExceptionEventHandler (UniThreadExceptionHandler);

			// Register event handler for the application thread
			Application.ThreadException += threadHandler;

			// Initialize UniMessages
			_uniMessages = new UniMessages();

			// Initialize UniErrorDialog
			_uniErrorDialog = new UniErrorDialog();

			// A control whose handle is made on this thread, so calls from other threads can be
			// marshalled to it. The dialog's own handle is made only when it is shown.
			_uiThreadControl = new Control();
			_ = _uiThreadControl.Handle;

		}

		#endregion

		#region IDisposable-related code

		// Finalizer - calls Dispose()
		~UniErrorHandler ()
			{Dispose();}

		// Implementation of IDisposable.Dispose 
		public void Dispose ()
		{
			Application.ThreadException -= new ThreadExceptionEventHandler (UniThreadExceptionHandler);
			GC.SuppressFinalize(this);
			_uniErrorHandler = null;
		}
		#endregion

		#region Public methods

		/// <summary>
		/// The check is not locked, so two threads calling first at the same time could each create
		/// an instance and register the thread handler twice.
		/// </summary>
		public static UniErrorHandler GetInstance ()
		{
			if( _uniErrorHandler == null )
				_uniErrorHandler = new UniErrorHandler();	

			return _uniErrorHandler;
		}

		public void LoadMessages (string messagesXmlFilename)
		{
			// The previous catalogue is replaced, not merged. A missing file throws, and the old
			// catalogue is kept.
			_uniMessages = UniMessages.CreateFromXmlFile(messagesXmlFilename);
		}

		/// <summary>
		/// Register the current thread with the appdomian.  
		/// This handles the exceptions of working threads created by the main thread.
		/// </summary>
		public void RegisterThread ()
		{
			UnhandledExceptionEventHandler unhandledHandler = new UnhandledExceptionEventHandler (UniUnhandledExceptionHandler);
			// Each call adds another subscription, so calling it twice handles each exception
			// twice. The runtime may still terminate the process after this handler returns.
			AppDomain.CurrentDomain.UnhandledException += unhandledHandler;
		}

		#endregion

		#region Protected methods

		/// <summary>
		/// UniError's handler for unhandled exceptions thrown by the application.
		/// </summary>
		protected virtual void UniUnhandledExceptionHandler(object sender, UnhandledExceptionEventArgs args)
		{
			HandleException(	(Exception)args.ExceptionObject );
		}

		/// <summary>
		/// UniError's handler for unhandled Windows exceptions thrown by the application.
		/// </summary>
		protected virtual void UniThreadExceptionHandler(object sender, ThreadExceptionEventArgs args)
		{
			HandleException(args.Exception);
		}

		// This method handles Uniform Exceptions from an application....
		protected virtual void HandleException(Exception exception)
		{
			// Only UniException carries a MsgID and Args. Other exceptions show an empty ID with
			// the exception's own message and the default tip and result.
			UniException uniException = exception as UniException;

			if(uniException != null)
			{
				UniMessage newMessage = _uniMessages.GetMessage(uniException.MsgID);

				if( newMessage != null )
				{
					// Catalogue texts are formatted with the exception's Args. A placeholder
					// beyond the supplied arguments throws inside the handler itself.
					DisplayError( newMessage.MsgID
								,string.Format( newMessage.Cause, uniException.Args )
								,string.Format( newMessage.Tip, uniException.Args )
								,string.Format( newMessage.ResultOfError, uniException.Args )
								,exception );

					LogError(   EventLogEntryType.Error
								,uniException.MsgID
								,string.Format( newMessage.Cause, uniException.Args )
								,string.Format( newMessage.Tip, uniException.Args )
								,string.Format( newMessage.ResultOfError, uniException.Args )
								,exception );
				}
				else  // MessageID wasn't found in UniMessages...
				{
					// The ID is not in the catalogue, so the exception's formatted message is used
					// as the cause.
					DisplayError( uniException.MsgID
								 ,exception.Message
								 ,defaultTip
								 ,defaultResultOfError
								 ,exception );

					LogError( EventLogEntryType.Error, uniException.MsgID, exception.Message, defaultTip, defaultResultOfError, exception);
				}
			}
			else
			{
				// The exception was not a Uniform Exception.  Try to find exception message and handle the exception.
				DisplayError( ""
							 ,exception.Message
							 ,defaultTip
							 ,defaultResultOfError
							 ,exception );
				
				LogError( EventLogEntryType.Error, "", exception.Message, defaultTip, defaultResultOfError, exception);
			}
		}

		private delegate void DisplayErrorCallback(string msgID, string cause, string tip, string resultOfError, Exception exception);

		public void DisplayError(string msgID, string cause, string tip, string resultOfError, Exception exception)
		{
			if( !_displayErrors )
				return;

			if( _uiThreadControl.InvokeRequired )
			{
				_uiThreadControl.Invoke( new DisplayErrorCallback( DisplayError ), new object[] { msgID, cause, tip, resultOfError, exception } );
				return;
			}

			// Properties are assigned before ShowDialog so the dialog's Load handler sees the
			// exception. The same dialog instance is reused for every error.
			_uniErrorDialog.MsgID = msgID;
			_uniErrorDialog.Cause = cause;
			_uniErrorDialog.Tip = tip;
			_uniErrorDialog.ResultOfError = resultOfError;
			_uniErrorDialog.Exception = exception;

			((Form)_uniErrorDialog).ShowDialog();
		}

		public void LogError (EventLogEntryType eventLogEntryType, string msgID, string cause, string tip, string resultOfError)
		{
			LogError(eventLogEntryType, msgID, cause, tip, resultOfError, null);
		}
		public void LogError (EventLogEntryType eventLogEntryType, string msgID, string cause, string tip, string resultOfError, Exception exception)
		{
			if( !_logErrors )
				return;
			
			// Source is the product name. Writing fails if that source is not registered and the
			// process lacks rights to create it.
			EventLog eventLog = new EventLog();
			
			eventLog.Source = System.Windows.Forms.Application.ProductName;

			StringBuilder sb = new StringBuilder();
			sb.AppendFormat( "[Message ID]: {0}\n", msgID );
			sb.AppendFormat( "[Cause:] {0}\n", cause );
			sb.AppendFormat( "[Tip:] {0}\n", tip );
			sb.AppendFormat( "[Result:] {0}\n", resultOfError );

			if( exception != null )
			{
				sb.AppendFormat("[Exception:] {0}\n", exception.Message);
				sb.AppendFormat("[Source:] {0}\n", exception.Source);
				sb.AppendFormat("[Stack Trace:] {0}\n", exception.StackTrace);
			}
			eventLog.WriteEntry( sb.ToString(), eventLogEntryType );
		}

		/// <summary>
		/// Switched by LogMessages on its own, independent of LogErrors.
		/// </summary>
		public void LogMessage (EventLogEntryType eventLogEntryType, string message)
		{
			if( !_logMessages )
				return;
			
			EventLog eventLog = new EventLog();

			eventLog.Source = System.Windows.Forms.Application.ProductName;

			eventLog.WriteEntry( message, eventLogEntryType );
		}

		#endregion
	}
}
