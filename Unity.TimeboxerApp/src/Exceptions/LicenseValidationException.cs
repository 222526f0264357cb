using System;
using Unity.TimeboxerCore.Exceptions;

namespace Unity.TimeboxerApp.Exceptions {
    //-------------AppException Subclasses-------------
    internal class LicenseValidationException : AppException {
        ///------------------------------------------------------------------------
        /// <summary>
        /// Validation Error Exception
        /// </summary>
        /// <param name="additionalInfo">
        /// Pass extra info to this parameter which will be appended to the error message
        /// pass null or "" to just use the error message
        /// </param>
        /// <param name="configMsgArgs"></param>
        ///------------------------------------------------------------------------
        public LicenseValidationException(string additionalInfo, params object[] configMsgArgs)
            : 
            base("APP-023", additionalInfo, configMsgArgs) { }
    }
}
