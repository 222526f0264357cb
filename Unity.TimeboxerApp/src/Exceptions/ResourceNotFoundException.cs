/*
 * Raises a missing-resource error, passing AppException the fixed code "APP-005" plus the caller's
 * detail and format arguments.
 */
using Unity.TimeboxerCore.Exceptions;

namespace Unity.TimeboxerApp.Exceptions {
	internal class ResourceNotFoundException : AppException {

		public ResourceNotFoundException(string additionalInfo, params object[] configMsgArgs) : base("APP-005", additionalInfo, configMsgArgs) {
		}

	}//end class
}//end namespace
