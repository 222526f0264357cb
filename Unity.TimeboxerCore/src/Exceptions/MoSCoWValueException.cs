/*
 * Application exception with message id APP-001; the additional info and arguments pass through
 * unchanged.
 */
using System;

namespace Unity.TimeboxerCore.Exceptions
{
    public class MoSCoWValueException : AppException
    {
        public MoSCoWValueException(String additionalInfo, params object[] configMsgArgs): base("APP-001", additionalInfo, configMsgArgs)
        {}
    }
}
