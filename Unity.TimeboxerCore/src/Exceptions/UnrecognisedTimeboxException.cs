/*
 * An application exception with message id APP-002. The extra text and format arguments are passed
 * through unchanged.
 */
namespace Unity.TimeboxerCore.Exceptions
{
    public class UnrecognisedTimeboxException : AppException
    {
        public UnrecognisedTimeboxException(string additionalInfo, params object[] configMsgArgs)
            :base("APP-002", additionalInfo, configMsgArgs) {}
    }
}
