/*
 * Declares the session contract that hands out the timebox, task, resource and parameter DAOs and
 * marks unit-of-work boundaries with begin, end and commit calls. The interface itself names the
 * calls but sets no order among them.
 */
using System;
using NHibernate;

#region CodeModelerSectionStart[declarations]
#endregion //CodeModelerSectionEnd

namespace Unity.TimeboxerCore.DataAccess
{
    #region CodeModelerSectionStart[interfaces]
    #endregion //CodeModelerSectionEnd

    #region CodeModelerSectionStart[types]
    #endregion //CodeModelerSectionEnd

    #region CodeModelerSectionStart[documentation&annotation.IDASession]
    #endregion //CodeModelerSectionEnd

    #region CodeModelerSectionStart[attribute.IDASession]
    #endregion //CodeModelerSectionEnd
    interface IDASession //CodeModelerSectionStart[colon] CodeModelerSectionEnd
    {
        #region CodeModelerSectionStart[interface_member.IDASession]
        #endregion //CodeModelerSectionEnd

        #region CodeModelerSectionStart[interface_method_member.IDASession]
        ITimeboxDAO GetTimeboxDAO();
		ITaskDAO GetTaskDAO();
        void BeginUOW();
        void EndUOW();
        void CommitChanges();
        /// <summary>
        /// Both readable and settable, so any caller can raise or clear the flag; nothing here ties
        /// it to CommitChanges.
        /// </summary>
        bool HasChanges { get; set; }
        void CloseSession();
        /// <summary>
        /// Read-only System.Version.
        /// </summary>
        Version FileVersion { get; }
        IResourceDAO GetResourceDAO();
        IParameterDAO GetParameterDAO();
        #endregion //CodeModelerSectionEnd

    } //CodeModelerSectionStart[IDASession] CodeModelerSectionEnd
} //CodeModelerSectionStart[NAMESPACE Unity.TimeboxerCore.DataAccess] CodeModelerSectionEnd
