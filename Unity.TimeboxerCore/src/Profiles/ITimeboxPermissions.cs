/*
 * Declares the permission flags for timeboxes, filled in through IPermissionAllocatorStrategy.
 */
#region CodeModelerSectionStart[declarations]
#endregion //CodeModelerSectionEnd

namespace Unity.TimeboxerCore.Profiles
{
    #region CodeModelerSectionStart[interfaces]
    #endregion //CodeModelerSectionEnd

    #region CodeModelerSectionStart[types]
    #endregion //CodeModelerSectionEnd

    #region CodeModelerSectionStart[documentation&annotation.ITimeboxPermissions]
    #endregion //CodeModelerSectionEnd

    #region CodeModelerSectionStart[attribute.ITimeboxPermissions]
    #endregion //CodeModelerSectionEnd
    public interface ITimeboxPermissions //CodeModelerSectionStart[colon] CodeModelerSectionEnd
    {
        #region CodeModelerSectionStart[interface_member.ITimeboxPermissions]
        #endregion //CodeModelerSectionEnd
        #region CodeModelerSectionStart[interface_method_member.ITimeboxPermissions]
        /// <summary>
        /// Start date and end date have separate flags, so one can be allowed without the other.
        /// </summary>
        bool CanChangeStartDateWhenLive { get; set;}
        bool CanChangeEndDateWhenLive { get; set;}
        /// <summary>
        /// Each of the three flags has a setter that an allocator strategy can write.
        /// </summary>
        bool CanChangeObjectiveWhenLive { get; set;}
        #endregion //CodeModelerSectionEnd

    } //CodeModelerSectionStart[ITimeboxPermissions] CodeModelerSectionEnd
} //CodeModelerSectionStart[NAMESPACE Unity.TimeboxerCore.Profiles] CodeModelerSectionEnd
