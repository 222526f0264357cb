/*
 * An application exception with message id APP-017. The extra text and format arguments are passed
 * through unchanged.
 */
namespace Unity.TimeboxerCore.Exceptions
{
    public class TaskClosedException: AppException
    {
        public TaskClosedException(string additionalInfo, params object[] configMsgArgs)
            : base("APP-017", additionalInfo, configMsgArgs)
        {
        }
    }
}
