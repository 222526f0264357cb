using System;
using System.Collections.Generic;

using Unity.TimeboxerCore.DTO;
using Unity.TimeboxerCore.DomainEntities;


namespace Unity.TimeboxerCore.DataAccess.SQLDataAccess {
    internal class TaskSQLDAO : SQLDAOBase, ITaskDAO {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="session">The NHibernate session for the DAO to use.</param>
        internal TaskSQLDAO(NHibernate.ISession session)
            : base(session) {
        }

        /// <summary>
        /// Only adds to the session. Nothing is written until the session is flushed or committed.
        /// </summary>
        public void SaveTask(Task t) {
            _session.Save(t);
        }

        public void SaveCustomTaskAttribute(CustomTaskAttribute cta) {
            _session.Save(cta);
        }

        public void SaveCustomTaskAttributeValue(CustomTaskAttributeValue ctav) {
            _session.Save(ctav);
        }

        public void SaveAttachment(TaskAttachment a) {
            _session.Save(a);
        }

        /// <summary>
        /// The link is broken on both sides before the delete, so the parent collection does not
        /// keep a deleted object. The immediate flush sends the delete at once, unlike the other
        /// saves and deletes here.
        /// </summary>
        public void DeleteAttachment(TaskAttachment a) {
            a.Parent.Attachments.Remove(a);
            a.Parent = null;
            _session.Delete(a);
            _session.Flush();
        }

        // For getting all the tasks under a timebox/task.
        // Note that if both parameters are null, this means you want those tasks directly under the project
        public IList<Task> GetTasks(Timebox parentTimebox, Task parentTask) {
            IList<Task> retList = new List<Task>();
            // remember that null on its own means parent is a project!  This is overloaded meaning and it means
            // a different thing if the other param is set
            if (parentTimebox == null && parentTask == null) {
                // Timebox is null and task is null  -> looking for all top level objects - project level
                NHibernate.ICriteria crit = _session.CreateCriteria(typeof(Task));
                // Both parents must be null in the database, which gives tasks at project level
                // only.
                crit.Add(new NHibernate.Criterion.NullExpression("ParentTimebox"));
                crit.Add(new NHibernate.Criterion.NullExpression("ParentTask"));
                foreach (Task tmp in crit.List()) {
                    retList.Add(tmp);
                }
                return retList;
            } else if (parentTimebox == null && parentTask != null) {
                // Timebox is null and task is not null -> we're looking for sub tasks of a task on the project level
                foreach (Task tmp in parentTask.ChildTasks) {
                    // Child tasks of a project-level task that were moved into a timebox are left
                    // out.
                    if (tmp.ParentTimebox == null) {
                        retList.Add(tmp);
                    }
                }
            } else if (parentTimebox != null && parentTask == null) {
                // Task is null but timebox is not so we're looking for the top level tasks on a timebox
                foreach (Task tmp in parentTimebox.ChildTasks) {
                    // Only tasks hung directly on the timebox. Subtasks that also list the timebox
                    // are skipped.
                    if (tmp.ParentTask == null) {
                        retList.Add(tmp);
                    }
                }
            } else {
                // Timebox and task are both set -> sub tasks of the task within the timebox
                foreach (Task tmp in parentTimebox.ChildTasks) {
                    // Reference comparison. This holds because the session returns one instance
                    // per row.
                    if (tmp.ParentTask == parentTask) {
                        retList.Add(tmp);
                    }
                }
            }
            return retList;
        }

        // For getting all the tasks under a timebox
        // If timebox is null then this returns the top level tasks
        public IList<Task> GetTasks(Timebox parentTimebox) {
            IList<Task> retList = new List<Task>();
            // Null returns every task with no timebox, whatever its parent task, which differs
            // from GetTasks(null, null).
            if (parentTimebox == null) {
                // Timebox is null -> looking for all tasks not under a timebox
                NHibernate.ICriteria crit = _session.CreateCriteria(typeof (Task));
                crit.Add(new NHibernate.Criterion.NullExpression("ParentTimebox"));
                foreach (Task tmp in crit.List()) {
                    retList.Add(tmp);
                }
            } else {
                // Returns every task listing this timebox, subtasks included.
                foreach (Task tmp in parentTimebox.ChildTasks) {
                    retList.Add(tmp);
                }
            }
            return retList;

        }

        // For getting all the tasks under a task
        // If parentTask is null then this returns the top level tasks
        public IList<Task> GetTasks(Task parentTask) {
            IList<Task> retList = new List<Task>();
            // Null returns every task with no parent task, including top-level tasks inside
            // timeboxes.
            if (parentTask == null) {
                // Task is null -> looking for all tasks not under another task
                NHibernate.ICriteria crit = _session.CreateCriteria(typeof(Task));
                crit.Add(new NHibernate.Criterion.NullExpression("ParentTask"));
                foreach (Task tmp in crit.List()) {
                    retList.Add(tmp);
                }
            } else {
                foreach (Task tmp in parentTask.ChildTasks) {
                    retList.Add(tmp);
                }
            }
            return retList;
        }

        // for getting all the tasks at any level
        public IList<Task> GetAllTasks() {
            List<Task> retList = new List<Task>();
            NHibernate.ICriteria crit = _session.CreateCriteria(typeof(Task));
            foreach (Task tmp in crit.List()) {
                retList.Add(tmp);
            }
            return retList;
        }

        public IList<CustomTaskAttribute> GetAllCustomTaskAttributes() {
            List<CustomTaskAttribute> retList = new List<CustomTaskAttribute>();
            NHibernate.ICriteria crit = _session.CreateCriteria(typeof(CustomTaskAttribute));
            foreach (CustomTaskAttribute tmp in crit.List()) {
                retList.Add(tmp);
            }
            return retList;
        }

        public void DeleteTask(Task t) {
            // The task is detached from both parent collections first, so no loaded collection
            // still holds the deleted task.
            if (t.ParentTimebox != null) {
                t.ParentTimebox.ChildTasks.Remove(t);
            }
            if (t.ParentTask != null) {
                t.ParentTask.ChildTasks.Remove(t);
            }
            // The resource commitment allocations and custom attribute values
            // go with the task
            for (int i = t.ResourceCommitmentAllocations.Count - 1; i >= 0; i--) {
                ResourceCommitmentTaskAllocation rcta = (ResourceCommitmentTaskAllocation)t.ResourceCommitmentAllocations[i];
                // The allocation is unlinked from its commitment too, so that side does not keep a
                // deleted row.
                rcta.ResourceCommitment.TaskAllocations.Remove(rcta);
                t.ResourceCommitmentAllocations.Remove(rcta);
                _session.Delete(rcta);
            }
            for (int i = t.CustomAttributeValues.Count - 1; i >= 0; i--) {
                CustomTaskAttributeValue ctav = (CustomTaskAttributeValue)t.CustomAttributeValues[i];
                ctav.Attribute.AttributeValues.Remove(ctav);
                t.CustomAttributeValues.Remove(ctav);
                _session.Delete(ctav);
            }
            // The task goes last, after the rows that refer to it are deleted.
            _session.Delete(t);
        }

        public void DeleteCustomTaskAttribute(CustomTaskAttribute cta) {
            _session.Delete(cta);
        }

        public CustomTaskAttributeValue GetCustomTaskAttributeValue(Task t, CustomTaskAttribute cta) {
            // one or both params is null, return null
            if (t == null || cta == null) {
                return null;
            }
            CustomTaskAttributeValue ctav;

            NHibernate.ICriteria crit = _session.CreateCriteria(typeof(CustomTaskAttributeValue));
            crit.Add(NHibernate.Criterion.Restrictions.Eq("Task", t));
            crit.Add(NHibernate.Criterion.Restrictions.Eq("Attribute", cta));
            // ctav contains what we want to return
            if (crit.List().Count > 0) {
                ctav = (CustomTaskAttributeValue)crit.List()[0];
            } else {
                // Creates the value on demand, linking it to both sides and saving it, so a read
                // can add a row. The value starts as null.
                ctav = new CustomTaskAttributeValue(cta, t, null);
                cta.AttributeValues.Add(ctav);
                t.CustomAttributeValues.Add(ctav);
                _session.Save(ctav);
            }
            return ctav;
        }
    }
}
