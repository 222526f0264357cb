/*
 * Declares a strategy that fills in task or timebox permission flags on an object it is given.
 */
#region CodeModelerSectionStart[declarations]
#endregion //CodeModelerSectionEnd

namespace Unity.TimeboxerCore.Profiles
{
    #region CodeModelerSectionStart[interfaces]
    #endregion //CodeModelerSectionEnd

    #region CodeModelerSectionStart[types]
    #endregion //CodeModelerSectionEnd

    #region CodeModelerSectionStart[documentation&annotation.IPermissionAllocatorStrategy]
    #endregion //CodeModelerSectionEnd

    #region CodeModelerSectionStart[attribute.IPermissionAllocatorStrategy]
    #endregion //CodeModelerSectionEnd
    /// <summary>
    /// Internal, while both permission interfaces it takes are public.
    /// </summary>
    interface IPermissionAllocatorStrategy //CodeModelerSectionStart[colon] CodeModelerSectionEnd
    {
        #region CodeModelerSectionStart[interface_member.IPermissionAllocatorStrategy]
        #endregion //CodeModelerSectionEnd
        #region CodeModelerSectionStart[interface_method_member.IPermissionAllocatorStrategy]
        /// <summary>
        /// Returns nothing, so results go through the setters on the permissions object passed in.
        /// </summary>
        void AllocatePermissions(ITaskPermissions permissions);
        /// <summary>
        /// The overload is chosen by the argument's compile-time type; an argument whose type
        /// implements both permission interfaces makes the call ambiguous unless it is cast.
        /// </summary>
        void AllocatePermissions(ITimeboxPermissions permissions);
        #endregion //CodeModelerSectionEnd

    } //CodeModelerSectionStart[IPermissionAllocatorStrategy] CodeModelerSectionEnd
} //CodeModelerSectionStart[NAMESPACE Unity.TimeboxerCore.Profiles] CodeModelerSectionEnd
