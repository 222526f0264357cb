/*
 * Reports a missing DTO under the fixed code SYS-001, passing the extra information and arguments
 * to SysException.
 */
namespace Unity.TimeboxerCore.Exceptions
{
	/// <summary>
	/// Summary description for DTONotAvailableException.
	/// </summary>
	public class DTONotAvailableException : SysException
	{
		public DTONotAvailableException(string additionalInfo, params object[] configMsgArgs) : base("SYS-001",additionalInfo, configMsgArgs)
		{
		}
	}
}
