/*
 * Reports a closed loop in the timebox hierarchy under the fixed code APP-009, passed to
 * AppException.
 */
namespace Unity.TimeboxerCore.Exceptions
{
	/// <summary>
	/// Summary description for TimeboxHierarchyClosedLoopException.
	/// </summary>
	public class TimeboxHierarchyClosedLoopException : AppException
	{
		public TimeboxHierarchyClosedLoopException(string additionalInfo, params object[] configMsgArgs)
            : base("APP-009", additionalInfo, configMsgArgs)
		{
		}
	}
}
