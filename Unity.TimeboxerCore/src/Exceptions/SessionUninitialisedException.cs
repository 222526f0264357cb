namespace Unity.TimeboxerCore.Exceptions
{
  /// <summary>
  /// System-level exception raised when a data-access session has not been set up.
  /// </summary>
  public class SessionUninitialisedException : SysException
  {
    /// <summary>
    /// Creates the exception
    /// </summary>
    /// <param name="additionalInfo">Additional information for the message.
    /// Key only, actual message looked up in properties file.
    /// Used with config message args. Use no args if embedded message.</param>
    /// <param name="configMsgArgs">Placeholders for the message key string</param>
    public SessionUninitialisedException(string additionalInfo, params object[] configMsgArgs)
      : base("DAT-002", additionalInfo, configMsgArgs){}
  }
}
