/*
 * Application exception with message id APP-006; the additional info and arguments go unchanged to
 * AppException.
 */
using System;

namespace Unity.TimeboxerCore.Exceptions
{
    public class ResourceAlreadyExistsException: AppException
    {
        public ResourceAlreadyExistsException(String additionalInfo, params object[] configMsgArgs) 
            : base("APP-006", additionalInfo, configMsgArgs)
        {
        }
    }
}
