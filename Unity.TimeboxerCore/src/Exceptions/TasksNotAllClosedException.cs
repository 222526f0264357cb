/*
 * Signals an attempt to close a timebox with open tasks, under code APP-011 passed to
 * AppException.
 */
namespace Unity.TimeboxerCore.Exceptions
{
	/// <summary>
	/// Summary description for TasksNotAllClosedException.
	/// </summary>
    public class TasksNotAllClosedException : AppException
	{
		public TasksNotAllClosedException(string additionalInfo, params object[] configMsgArgs)
            : base("APP-011", additionalInfo, configMsgArgs)
		{
		}
	}
}
