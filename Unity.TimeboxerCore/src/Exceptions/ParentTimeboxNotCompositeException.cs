/*
 * Application exception with message id APP-007; the additional info and message arguments go
 * unchanged to AppException.
 */
using System;

namespace Unity.TimeboxerCore.Exceptions
{ 

    public class ParentTimeboxNotCompositeException : AppException
    {
        public ParentTimeboxNotCompositeException(String additionalInfo, params object[] configMsgArgs) 
            : base("APP-007", additionalInfo, configMsgArgs)
        {
        }
    }
}
