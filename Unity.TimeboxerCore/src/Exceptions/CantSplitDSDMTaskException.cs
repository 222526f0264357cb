namespace Unity.TimeboxerCore.Exceptions
{
  /// <summary>
  /// Application-level exception raised when a DSDM task is not allowed to be split.
  /// </summary>
  public class CantSplitDSDMTaskException : AppException 
  {
    /// <summary>
    /// Creates the exception
    /// </summary>
    /// <param name="additionalInfo">Additional information for the message.
    /// Key only, actual message looked up in properties file.
    /// Used with config message args. Use no args if embedded message.</param>
    /// <param name="configMsgArgs">Placeholders for the message key string</param>
    public CantSplitDSDMTaskException(string additionalInfo, params object[] configMsgArgs)
      : base("APP-010", additionalInfo, configMsgArgs){}
  }
}
