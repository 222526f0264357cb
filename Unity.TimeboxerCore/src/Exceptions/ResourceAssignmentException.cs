/*
 * An application exception with message id APP-018. The extra text and format arguments are passed
 * through unchanged.
 */
namespace Unity.TimeboxerCore.Exceptions
{
    public class ResourceAssignmentException: AppException
    {
        public ResourceAssignmentException(string additionalInfo, params object[] configMsgArgs)
            : base("APP-018", additionalInfo, configMsgArgs)
        {
        }
    }
}
