/*
 * Defines an application exception that passes message code APP-022, extra text and format
 * arguments to AppException.
 */
namespace Unity.TimeboxerCore.Exceptions
{
    public class TasksParentTimeboxInvalidException : AppException
    {
        public TasksParentTimeboxInvalidException(string additionalInfo,
            params object[] configMsgArgs)
            : base("APP-022", additionalInfo, configMsgArgs)
        {
        }
    }
}
