/*
 * An application exception with message id APP-008. The extra text and format arguments are passed
 * through unchanged.
 */
namespace Unity.TimeboxerCore.Exceptions
{
    class AttributeLessThanZeroException : AppException
    {
        public AttributeLessThanZeroException(string additionalInfo, params object[] configMsgArgs)
            : base("APP-008", additionalInfo, configMsgArgs)
        {
        }
    }
}
