/*
 * Declares the lookup and save contract for system parameters, keyed by the ParameterType enum.
 */
using Unity.TimeboxerCore.DomainEntities;

#region CodeModelerSectionStart[declarations]
#endregion //CodeModelerSectionEnd

namespace Unity.TimeboxerCore.DataAccess
{
    #region CodeModelerSectionStart[interfaces]
    #endregion //CodeModelerSectionEnd

    #region CodeModelerSectionStart[types]
    #endregion //CodeModelerSectionEnd

    #region CodeModelerSectionStart[documentation&annotation.IParameterDAO]
    #endregion //CodeModelerSectionEnd

    #region CodeModelerSectionStart[attribute.IParameterDAO]
    #endregion //CodeModelerSectionEnd
    interface IParameterDAO : IDAO //CodeModelerSectionStart[colon] CodeModelerSectionEnd
    {
        #region CodeModelerSectionStart[interface_member.IParameterDAO]
        #endregion //CodeModelerSectionEnd

        #region CodeModelerSectionStart[interface_method_member.IParameterDAO]
        #endregion //CodeModelerSectionEnd
        /// <summary>
        /// Lookup takes only the enum value, so callers need no id or entity to find a parameter;
        /// the return type is a single SystemParameter, not a list.
        /// </summary>
        SystemParameter GetParameter(ParameterType type);
        /// <summary>
        /// Takes the whole entity; there is no matching delete method on this interface.
        /// </summary>
        void SaveParameter(SystemParameter parameter);
    } //CodeModelerSectionStart[IParameterDAO] CodeModelerSectionEnd
} //CodeModelerSectionStart[NAMESPACE Unity.TimeboxerCore.DataAccess] CodeModelerSectionEnd
