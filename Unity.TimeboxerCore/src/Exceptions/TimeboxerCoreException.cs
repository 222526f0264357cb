/*
 * Defines the core exception hierarchy. TimeboxerCoreException passes a message id, action,
 * category, text and arguments to UniError.UniException. AppException fixes the action to ACTION
 * and the category to APPLICATION_ERROR. Each remaining class fixes only its own message id.
 */
using System;

namespace Unity.TimeboxerCore.Exceptions
{
    public class TimeboxerCoreException : UniError.UniException
    {
        public TimeboxerCoreException(String msgID, UniError.UniException.Action action, UniError.UniException.Category category, String errString, params object[] args) : base (msgID, action, category, errString, args)
        { }
    }

    public class AppException : TimeboxerCoreException
    {
        /// <summary>
        /// The additional info becomes the error string and the arguments are passed on. Subclasses
        /// therefore only choose a message id.
        /// </summary>
        public AppException(String msgID, String additionalInfo, params object[] configMsgArgs) 
            : base(msgID, UniError.UniException.Action.ACTION, UniError.UniException.Category.APPLICATION_ERROR, additionalInfo, configMsgArgs)
        {
        }
    }

    public class UnknownTypeException : AppException
    {
        public UnknownTypeException(String additionalInfo, params object[] configMsgArgs)
            : base("APP-004", additionalInfo, configMsgArgs)
        {
        }
    }


    public class TimeboxClosedException : AppException
    {
        public TimeboxClosedException(String additionalInfo, params object[] configMsgArgs)
            : base("APP-016", additionalInfo, configMsgArgs)
        {
        }
    }

    public class TaskAddedToClosedTimeboxException : AppException
    {
        public TaskAddedToClosedTimeboxException(String additionalInfo, params object[] configMsgArgs)
            : base("APP-015", additionalInfo, configMsgArgs)
        {
        }
    }

    public class IdLessThanZeroException : AppException
    {
        public IdLessThanZeroException(String additionalInfo,  params object[] configMsgArgs) 
            : base("APP-003", additionalInfo, configMsgArgs)
        {
        }
    }
}
