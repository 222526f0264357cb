/*
 * Declares persistence for timeboxes, projects and timebox attachments, plus a lookup of child
 * timeboxes.
 */
using System.Collections.Generic;
using Unity.TimeboxerCore.DomainEntities;

#region CodeModelerSectionStart[declarations]
#endregion //CodeModelerSectionEnd

namespace Unity.TimeboxerCore.DataAccess
{
    #region CodeModelerSectionStart[interfaces]
    #endregion //CodeModelerSectionEnd

    #region CodeModelerSectionStart[types]
    #endregion //CodeModelerSectionEnd

    #region CodeModelerSectionStart[documentation&annotation.ITimeboxDAO]
    #endregion //CodeModelerSectionEnd

    #region CodeModelerSectionStart[attribute.ITimeboxDAO]
    #endregion //CodeModelerSectionEnd
    interface ITimeboxDAO : IDAO //CodeModelerSectionStart[colon] CodeModelerSectionEnd
    {
        #region CodeModelerSectionStart[interface_member.ITimeboxDAO]
        #endregion //CodeModelerSectionEnd

        #region CodeModelerSectionStart[interface_method_member.ITimeboxDAO]
        #endregion //CodeModelerSectionEnd

        void SaveTimebox(Timebox tb);
        /// <summary>
        /// Projects are saved through this timebox DAO; it offers no project lookup or delete.
        /// </summary>
        void SaveProject(Project p);
        /// <summary>
        /// Unlike the task queries, the parent is given as an int id rather than an entity.
        /// </summary>
        IList<Timebox> GetChildTimeboxes(int parentId);
        void DeleteTimebox(Timebox tb);
        /// <summary>
        /// Takes TimeboxAttachment; ITaskDAO has same-named methods for TaskAttachment.
        /// </summary>
        void SaveAttachment(TimeboxAttachment a);
        void DeleteAttachment(TimeboxAttachment a);

    } //CodeModelerSectionStart[ITimeboxDAO] CodeModelerSectionEnd
} //CodeModelerSectionStart[NAMESPACE Unity.TimeboxerCore.DataAccess] CodeModelerSectionEnd
