/*
 * Application exception raised with message id DAT-001; the additional info and arguments pass
 * through unchanged.
 */
using System;

namespace Unity.TimeboxerCore.Exceptions
{
    public class DataAccessException : AppException
    {
        public DataAccessException(String additionalInfo, params object[] configMsgArgs) 
            : base("DAT-001", additionalInfo, configMsgArgs)
        {
        }
    }
}
