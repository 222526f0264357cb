/*
 * Raised with the fixed code APP-012 through AppException.
 */
namespace Unity.TimeboxerCore.Exceptions
{
	public class TimeboxInLoadingStateException : AppException
	{
		public TimeboxInLoadingStateException(string additionalInfo, params object[] configMsgArgs) : 
            base("APP-012", additionalInfo, configMsgArgs)
		{
		}
	}
}
