/*
 * Declares the permission flag for tasks, filled in through IPermissionAllocatorStrategy.
 */
#region CodeModelerSectionStart[declarations]
#endregion //CodeModelerSectionEnd

namespace Unity.TimeboxerCore.Profiles
{
    #region CodeModelerSectionStart[interfaces]
    #endregion //CodeModelerSectionEnd

    #region CodeModelerSectionStart[types]
    #endregion //CodeModelerSectionEnd

    #region CodeModelerSectionStart[documentation&annotation.ITaskPermissions]
    #endregion //CodeModelerSectionEnd

    #region CodeModelerSectionStart[attribute.ITaskPermissions]
    #endregion //CodeModelerSectionEnd
    public interface ITaskPermissions //CodeModelerSectionStart[colon] CodeModelerSectionEnd
    {
        #region CodeModelerSectionStart[interface_member.ITaskPermissions]
        #endregion //CodeModelerSectionEnd
        #region CodeModelerSectionStart[interface_method_member.ITaskPermissions]
        /// <summary>
        /// The only member; its setter is how an allocator strategy writes the flag.
        /// </summary>
        bool CanChangeEstimateWhenLive { get; set;}
        #endregion //CodeModelerSectionEnd

    } //CodeModelerSectionStart[ITaskPermissions] CodeModelerSectionEnd
} //CodeModelerSectionStart[NAMESPACE Unity.TimeboxerCore.Profiles] CodeModelerSectionEnd
