/*
 * Declares a note text and an attachment list that an entity can carry.
 */
using System.Collections.Generic;
using System.Collections;

#region CodeModelerSectionStart[declarations]
#endregion //CodeModelerSectionEnd

namespace Unity.TimeboxerCore.DomainEntities
{
    #region CodeModelerSectionStart[interfaces]
    #endregion //CodeModelerSectionEnd

    #region CodeModelerSectionStart[types]
    #endregion //CodeModelerSectionEnd

    #region CodeModelerSectionStart[documentation&annotation.INotable]
    #endregion //CodeModelerSectionEnd

    #region CodeModelerSectionStart[attribute.INotable]
    #endregion //CodeModelerSectionEnd
    public interface INotable //CodeModelerSectionStart[colon] CodeModelerSectionEnd
    {
        #region CodeModelerSectionStart[interface_member.INotable]
        #endregion //CodeModelerSectionEnd
        #region CodeModelerSectionStart[interface_method_member.INotable]
        /// <summary>
        /// Get and set, so the whole note string can be replaced.
        /// </summary>
        string Notes { get; set;}
        /// <summary>
        /// A non-generic IList, so its items are typed as object and callers must cast them; the
        /// setter lets the whole list be swapped out.
        /// </summary>
        IList Attachments { get; set;}
        #endregion //CodeModelerSectionEnd

    } //CodeModelerSectionStart[INotable] CodeModelerSectionEnd
} //CodeModelerSectionStart[NAMESPACE Unity.TimeboxerCore.DomainEntities] CodeModelerSectionEnd
