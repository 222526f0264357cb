/*
 * Kinds of mentor action.
 */
using System;

#region CodeModelerSectionStart[declarations]
#endregion //CodeModelerSectionEnd

namespace Unity.TimeboxerCore.Mentor
{
    #region CodeModelerSectionStart[documentation&annotation.MentorActionType]
    #endregion //CodeModelerSectionEnd
    [Serializable]
    public enum MentorActionType 
    {
        /// <summary>
        /// Numbered 0 implicitly; the four members run 0 to 3 in declared order.
        /// </summary>
        ALERT,
        QUESTION,
        TICKER,
        NEED_ACTUALS_WARNING
    } //CodeModelerSectionStart[MentorActionType] CodeModelerSectionEnd
} //CodeModelerSectionStart[NAMESPACE Unity.TimeboxerCore.Mentor] CodeModelerSectionEnd
