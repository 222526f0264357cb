#region CodeModelerSectionStart[declarations]
#endregion //CodeModelerSectionEnd

namespace Unity.TimeboxerCore.DataAccess
{
    #region CodeModelerSectionStart[interfaces]
    #endregion //CodeModelerSectionEnd

    #region CodeModelerSectionStart[types]
    #endregion //CodeModelerSectionEnd

    #region CodeModelerSectionStart[documentation&annotation.IDAO]
    #endregion //CodeModelerSectionEnd

    #region CodeModelerSectionStart[attribute.IDAO]
    #endregion //CodeModelerSectionEnd
    /// <summary>
    /// Marker interface with no members; it only groups the data-access contracts so the timebox,
    /// task, resource and parameter DAOs share one base type.
    /// </summary>
    partial interface IDAO //CodeModelerSectionStart[colon] CodeModelerSectionEnd
    {
        #region CodeModelerSectionStart[interface_member.IDAO]
        #endregion //CodeModelerSectionEnd

        #region CodeModelerSectionStart[interface_method_member.IDAO]

        #endregion //CodeModelerSectionEnd

    } //CodeModelerSectionStart[IDAO] CodeModelerSectionEnd
} //CodeModelerSectionStart[NAMESPACE Unity.TimeboxerCore.DataAccess] CodeModelerSectionEnd
