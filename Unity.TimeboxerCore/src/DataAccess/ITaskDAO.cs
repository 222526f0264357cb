/*
 * Declares persistence for tasks, custom task attribute definitions with their per-task values,
 * and task attachments. Tasks can be queried by timebox, by parent task, or by both.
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

    #region CodeModelerSectionStart[documentation&annotation.ITaskDAO]
    #endregion //CodeModelerSectionEnd

    #region CodeModelerSectionStart[attribute.ITaskDAO]
    #endregion //CodeModelerSectionEnd
    interface ITaskDAO : IDAO //CodeModelerSectionStart[colon] CodeModelerSectionEnd
    {
        #region CodeModelerSectionStart[interface_member.ITaskDAO]
        #endregion //CodeModelerSectionEnd

        #region CodeModelerSectionStart[interface_method_member.ITaskDAO]
        #endregion //CodeModelerSectionEnd
        void SaveTask(Task t);
        void SaveCustomTaskAttribute(CustomTaskAttribute cta);
        void SaveCustomTaskAttributeValue(CustomTaskAttributeValue ctav);
        /// <summary>
        /// Filters on both the timebox and the parent task.
        /// </summary>
        IList<Task> GetTasks(Timebox parentTimebox, Task parentTask);
        /// <summary>
        /// Filters on the timebox alone.
        /// </summary>
        IList<Task> GetTasks(Timebox parentTimebox);
        /// <summary>
        /// Filters on the parent task alone.
        /// </summary>
        IList<Task> GetTasks(Task parentTask);
        IList<Task> GetAllTasks();
        IList<CustomTaskAttribute> GetAllCustomTaskAttributes();
        /// <summary>
        /// A value is found by the pair of task and attribute definition.
        /// </summary>
        CustomTaskAttributeValue GetCustomTaskAttributeValue(Task t, CustomTaskAttribute cta);
        void DeleteTask(Task t);
        /// <summary>
        /// Attribute definitions can be deleted, but no method here deletes a
        /// CustomTaskAttributeValue.
        /// </summary>
        void DeleteCustomTaskAttribute(CustomTaskAttribute cta);
        /// <summary>
        /// Takes TaskAttachment; ITimeboxDAO has same-named methods for TimeboxAttachment.
        /// </summary>
        void SaveAttachment(TaskAttachment a);
        void DeleteAttachment(TaskAttachment a);

    } //CodeModelerSectionStart[ITaskDAO] CodeModelerSectionEnd
} //CodeModelerSectionStart[NAMESPACE Unity.TimeboxerCore.DataAccess] CodeModelerSectionEnd
