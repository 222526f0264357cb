/*
 * An application exception with message id APP-020. The extra text and arguments are passed
 * through.
 */
namespace Unity.TimeboxerCore.Exceptions
{
	class FileVersionNotSupportedException: AppException
	{
		public FileVersionNotSupportedException( string additionalInfo, params object[] configMsgArgs)
			:base("APP-020", additionalInfo, configMsgArgs)
		{
		}
	}
}
