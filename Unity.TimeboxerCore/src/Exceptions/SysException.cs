/*
 * A core exception fixed to the Bug category and the Terminate action. The caller supplies the
 * message id, extra text and arguments.
 */
using System;

namespace Unity.TimeboxerCore.Exceptions
{
    public class SysException : TimeboxerCoreException
    {
        public SysException(string msgID, string additionalInfo, params object[] configMsgArgs)
            : base(msgID, Action.Terminate, Category.Bug, additionalInfo, configMsgArgs) { }
    }
}
