/*
 * Application exception with message id APP-021; the additional info and arguments go unchanged to
 * AppException.
 */
using System;

namespace Unity.TimeboxerCore.Exceptions
{
    public class TaskHierarchyClosedLoopException : AppException
    {
        public TaskHierarchyClosedLoopException(String additionalInfo, params object[] configMsgArgs)
            : base("APP-021", additionalInfo, configMsgArgs)
        {
        }
    }
}
