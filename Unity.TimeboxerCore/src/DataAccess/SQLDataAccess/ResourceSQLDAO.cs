/*
 * Reads and writes resources, resource commitments and their task allocations through an
 * NHibernate session. Save methods only hand the object to the session. Delete methods first
 * unlink the object from every in-memory collection that holds it, then delete and flush straight
 * away. The two Get-or-create style methods look for an existing match and otherwise build one,
 * link it to both parent collections and save it. Resource queries return only resources marked
 * Active.
 */
using System;
using System.Collections.Generic;
using Iesi.Collections;
using NHibernate;
using NHibernate.Criterion;
using Unity.TimeboxerCore.DomainEntities;
using Unity.TimeboxerCore.DTO;

namespace Unity.TimeboxerCore.DataAccess.SQLDataAccess
{
    internal class ResourceSQLDAO : SQLDAOBase, IResourceDAO
    {
        #region Construction
        internal ResourceSQLDAO(ISession session)
            : base(session)
        {
        }
        #endregion

        #region IResourceDAO Members

        /// <summary>
        /// Only registers the object with the session; unlike the delete methods it does not flush.
        /// </summary>
        public void SaveResource(Resource r)
        {
            _session.Save(r);
        }

        public void SaveResourceCommitment(ResourceCommitment rc)
        {
            _session.Save(rc);
        }

        public void SaveResourceCommitmentTaskAllocation(ResourceCommitmentTaskAllocation rcta)
        {
            _session.Save(rcta);
        }

        public void DeleteResourceCommitment(ResourceCommitment rc)
        {
            // relationship between objects must be broken so that they can be successfully deleted
            rc.Timebox.ResourceCommitments.Remove(rc);
            rc.Resource.Commitments.Remove(rc);
            rc.Timebox = null;
            rc.Resource = null;

            // Walks backwards because each pass removes item i from TaskAllocations. A forward
            // walk would shift later items down and skip every other one. Each allocation is also
            // removed from its task's collection before it is deleted.
            for (int i = rc.TaskAllocations.Count - 1; i >= 0; i--)
            {
                ResourceCommitmentTaskAllocation alloc = (ResourceCommitmentTaskAllocation)rc.TaskAllocations[i];

                alloc.Task.ResourceCommitmentAllocations.Remove(alloc);

                rc.TaskAllocations.Remove(alloc);

                _session.Delete(alloc);
            }

            // The commitment is deleted only after all its allocations have been deleted. Flush
            // writes the deletions at once.
            _session.Delete(rc);
            _session.Flush();
        }

        /// <summary>
        /// Unlinks the allocation from both its commitment and its task before deleting it, the
        /// same way allocations are handled when a whole commitment is deleted.
        /// </summary>
        public void DeleteResourceCommitmentTaskAllocation(ResourceCommitmentTaskAllocation rcta)
        {
            rcta.ResourceCommitment.TaskAllocations.Remove(rcta);
            rcta.Task.ResourceCommitmentAllocations.Remove(rcta);
            rcta.ResourceCommitment = null;
            rcta.Task = null;

            _session.Delete(rcta);
            _session.Flush();
        }

        /// <summary>
        /// Matches on the exact full name among active resources only. It returns null when nothing
        /// matches and the first row when several match. The query runs a second time when it is
        /// not empty.
        /// </summary>
        public Resource GetResource(string fullName)
        {
            Resource resource = null;
            ICriteria criteria = _session.CreateCriteria(typeof (Resource));
            criteria.Add(Restrictions.Eq("FullName", fullName));
            criteria.Add(Restrictions.Eq("Active", true));
            resource = (criteria.List().Count == 0) ? null : (Resource)criteria.List()[0];
            return resource;
        }

        /// <summary>
        /// Returns null if either argument is null. Otherwise it returns the existing commitment
        /// for this timebox and resource. If there is none, it creates one whose availability
        /// starts at the timebox's working-day count, adds it to both sides' collections and saves
        /// it.
        /// </summary>
        public ResourceCommitment GetResourceCommitment(Timebox timebox, Resource resource)
        {
            if ((timebox == null) || (resource == null))
            {
                return null;
            }

            ResourceCommitment resourceCommitment;
            ICriteria criteria = _session.CreateCriteria(typeof (ResourceCommitment));
            criteria.Add(Restrictions.Eq("Timebox", timebox));
            criteria.Add(Restrictions.Eq("Resource", resource));

            if (criteria.List().Count > 0)
            {
                resourceCommitment = (ResourceCommitment)criteria.List()[0];
            }
            else
            {
                resourceCommitment = new ResourceCommitment(timebox, resource);
                timebox.ResourceCommitments.Add(resourceCommitment);
                resource.Commitments.Add(resourceCommitment);
                _session.Save(resourceCommitment);
            }

            return resourceCommitment;
        }

        /// <summary>
        /// Finds the allocation for this task and commitment, or makes a new one linked to both. If
        /// the save fails, the links just added are removed again before the exception is rethrown,
        /// so the in-memory collections do not keep an unsaved allocation.
        /// </summary>
        public ResourceCommitmentTaskAllocation AllocateResourceCommitment(Task task, ResourceCommitment rc)
        {
            ResourceCommitmentTaskAllocation alloc;
            ICriteria criteria = _session.CreateCriteria(typeof(ResourceCommitmentTaskAllocation));
            criteria.Add(Restrictions.Eq("Task", task));
            criteria.Add(Restrictions.Eq("ResourceCommitment", rc));

            if (criteria.List().Count > 0)
            {
                alloc = (ResourceCommitmentTaskAllocation)criteria.List()[0];
            }
            else
            {
                alloc = new ResourceCommitmentTaskAllocation(task, rc);
                task.ResourceCommitmentAllocations.Add(alloc);
                rc.TaskAllocations.Add(alloc);
                try
                {
                    _session.Save(alloc);
                }
                catch (Exception)
                {
                    task.ResourceCommitmentAllocations.Remove(alloc);
                    rc.TaskAllocations.Remove(alloc);
                    throw;
                }
            }

            return alloc;
        }

        /// <summary>
        /// Copies the untyped query result into a typed list of active resources. It returns an
        /// empty list when there are none.
        /// </summary>
        public IList<Resource> GetAllResources()
        {
            List<Resource> resources = new List<Resource>();
            ICriteria criteria = _session.CreateCriteria(typeof(Resource));
            criteria.Add(Restrictions.Eq("Active", true));
            foreach (Resource res in criteria.List())
            {
                resources.Add(res);
            }
            return resources;
        }
        #endregion
    }
}
