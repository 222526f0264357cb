/*
 * Keys used to look up and save system parameters through IParameterDAO.
 */
#region CodeModelerSectionStart[declarations]
#endregion //CodeModelerSectionEnd

namespace Unity.TimeboxerCore.DomainEntities
{
    #region CodeModelerSectionStart[documentation&annotation.ParameterType]
    #endregion //CodeModelerSectionEnd
    public enum ParameterType 
    {
        /// <summary>
        /// With no explicit values, members number from 0 here up to 4 at PROJECT_NOTES; inserting
        /// or reordering members shifts these numbers.
        /// </summary>
        DEFAULT_WORKING_WEEK,
        PROJECT_NAME,
        PROJECT_START_DATE,
        PROJECT_END_DATE,
        PROJECT_NOTES
    } //CodeModelerSectionStart[ParameterType] CodeModelerSectionEnd
} //CodeModelerSectionStart[NAMESPACE Unity.TimeboxerCore.DomainEntities] CodeModelerSectionEnd
