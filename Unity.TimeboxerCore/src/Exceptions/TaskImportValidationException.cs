/*
 * An application exception with message id APP-019. The extra text and format arguments are passed
 * through.
 */
namespace Unity.TimeboxerCore.Exceptions
{
	public class TaskImportValidationException:AppException
	{
		public TaskImportValidationException( string additionalInfo, params object[] configMsgArgs)
			:base("APP-019", additionalInfo, configMsgArgs)
		{
		}
	}
}
