/*
 * Declares persistence for resources, their commitments to timeboxes, and allocations of those
 * commitments to tasks. A commitment is found by its timebox and resource pair, and an allocation
 * is built from a task and a commitment.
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

    #region CodeModelerSectionStart[documentation&annotation.IResourceDAO]
    #endregion //CodeModelerSectionEnd

    #region CodeModelerSectionStart[attribute.IResourceDAO]
    #endregion //CodeModelerSectionEnd
    interface IResourceDAO : IDAO //CodeModelerSectionStart[colon] CodeModelerSectionEnd
    {
        #region CodeModelerSectionStart[interface_member.IResourceDAO]
        #endregion //CodeModelerSectionEnd

        #region CodeModelerSectionStart[interface_method_member.IResourceDAO]
        #endregion //CodeModelerSectionEnd

        /// <summary>
        /// Returns the allocation object; saving it is a separate call,
        /// SaveResourceCommitmentTaskAllocation.
        /// </summary>
        ResourceCommitmentTaskAllocation AllocateResourceCommitment(Task task, ResourceCommitment rc);
        /// <summary>
        /// Looked up by the pair of timebox and resource, not by an id.
        /// </summary>
        ResourceCommitment GetResourceCommitment(Timebox timebox, Resource resource);
        /// <summary>
        /// Resources are found by their short name string.
        /// </summary>
        Resource GetResource(string shortName);
        void SaveResourceCommitment(ResourceCommitment rc);
        void SaveResourceCommitmentTaskAllocation(ResourceCommitmentTaskAllocation rcta);
        void SaveResource(Resource r);
        /// <summary>
        /// Delete methods exist for commitments and allocations only; no method here deletes a
        /// Resource itself.
        /// </summary>
        void DeleteResourceCommitment(ResourceCommitment rc);
        void DeleteResourceCommitmentTaskAllocation(ResourceCommitmentTaskAllocation rcta);
        IList<Resource> GetAllResources();
    } //CodeModelerSectionStart[IResourceDAO] CodeModelerSectionEnd
} //CodeModelerSectionStart[NAMESPACE Unity.TimeboxerCore.DataAccess] CodeModelerSectionEnd
