/*
 * An application exception with message id APP-014. It passes on the extra text and arguments.
 */
namespace Unity.TimeboxerCore.Exceptions
{
	public class DateSenseCheckException:AppException
	{
		public DateSenseCheckException( string additionalInfo, params object[] configMsgArgs)
			:base("APP-014", additionalInfo, configMsgArgs)
		{

		}
	}
}
