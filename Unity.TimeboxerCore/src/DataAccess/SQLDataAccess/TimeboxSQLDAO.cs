/*
 * Saves and deletes timeboxes, their attachments and project parameters through the NHibernate
 * session inherited from SQLDAOBase, and lists child timeboxes. Deletion works depth-first. A leaf
 * timebox's tasks are unlinked and deleted through the task DAO, and a composite timebox's
 * children are deleted recursively. The timebox is then detached from its parent, deleted, and the
 * session flushed. GetEntityById answers a Project request with a new Project instead of a lookup.
 */
using System;
using System.Collections.Generic;
using Unity.TimeboxerCore.DataAccess;
using Unity.TimeboxerCore.DomainEntities;
using NHibernate;
using NHibernate.Criterion;
using Iesi.Collections;

namespace Unity.TimeboxerCore.DataAccess.SQLDataAccess
{
    class TimeboxSQLDAO: SQLDAOBase, ITimeboxDAO
    {
        #region Constructor
        //////////////////////////////////////////////////////////////////////////
        // Constructor
        //////////////////////////////////////////////////////////////////////////
        internal TimeboxSQLDAO(ISession session) : base(session) { }

        #endregion

        #region ITimeboxDAO implementation

        public void SaveTimebox(Timebox tb)
        {
            // Only an unsaved entity (Id 0) gets a creation time, so saving an existing timebox
            // again keeps its original CreatedWhen.
            if (tb.Id == 0) tb.CreatedWhen = DateTime.Now;
            _session.Save(tb);
        }

        public void SaveProject(Unity.TimeboxerCore.DomainEntities.Project p)
        {
            // A project is stored as the parameter list from ToParameters, with each parameter
            // saved separately.
            IList<SystemParameter> paramList = p.ToParameters();
            
            foreach (SystemParameter param in paramList)
            {
                _session.Save(param);
            }
        }

        public void SaveAttachment(TimeboxAttachment a)
        {
            _session.Save(a);
        }

        public void DeleteAttachment(TimeboxAttachment a)
        {
            // remove from parent
            a.Parent.Attachments.Remove(a);
            // The attachment leaves its parent's list before Delete so that the in-memory parent
            // no longer holds it. Flush then writes the delete at once.
            a.Parent = null;

            // delete entity
            _session.Delete(a);
            _session.Flush();            
        }

        public void DeleteTimebox(Timebox tb)
        {
            // handle any child tasks
            if (typeof(LeafTimebox).IsAssignableFrom(tb.GetType()))
            {
                // The loop counts down so that, if unlinking or deleting a task shrinks
                // ChildTasks, the indexes still to be visited stay valid.
                for (int i = ((LeafTimebox)tb).ChildTasks.Count - 1; i >= 0; i--)
                {
                    Task task = (Task)((LeafTimebox)tb).ChildTasks[i];
                    task.ParentTask = null;
                    task.ParentTimebox = null;
                    DataAccessManager.GetInstance().CurrentSession.GetTaskDAO().DeleteTask(task);
                }
            }

            // handle any child timeboxes
            if (typeof(CompositeTimebox).IsAssignableFrom(tb.GetType()))
            {
                // Each recursive call removes the child from this timebox's ChildTimeboxes in its
                // remove-from-parent step, so the loop runs from the end to keep the indexes
                // valid.
                for (int i = ((CompositeTimebox)tb).ChildTimeboxes.Count - 1; i >= 0; i--)
                {
                    DeleteTimebox((Timebox)((CompositeTimebox)tb).ChildTimeboxes[i]);
                }
            }

            // remove from parent
            if (tb.ParentTimebox != null) 
            {
                ((CompositeTimebox)tb.ParentTimebox).ChildTimeboxes.Remove(tb);
                tb.ParentTimebox = null;
            }
            
            // delete entity
            _session.Delete(tb);
            _session.Flush();            
        }

        public IList<Timebox> GetChildTimeboxes(int parentId)
        {
            IList<Timebox> list = new List<Timebox>();
            ICriteria crit = _session.CreateCriteria(typeof(Timebox));

            // Id 0 selects the root level, meaning the timeboxes whose ParentTimebox is null.
            if (parentId == 0)
            {
                // Get all root-level timeboxes
                crit.Add(new NullExpression("ParentTimebox"));

                foreach (Timebox tb in crit.List())
                {
                    list.Add(tb);
                }

            }
            else
            {
                // Find parent timebox, could be lurking anywhere
                Timebox parent = GetEntityById<Timebox>(parentId);
                // This test passes only when the loaded type is CompositeTimebox or derives from
                // it, so an unknown id or a leaf parent returns an empty list.
                if (parent != null 
                    && typeof(CompositeTimebox).IsAssignableFrom(parent.GetType()))
                {

                    foreach (Timebox tb in ((CompositeTimebox)parent).ChildTimeboxes)
                    {
                        list.Add(tb);
                    }

                }

            }

            // The result is always a new list, so a caller can change it without touching the
            // entity's ChildTimeboxes. It is empty when nothing matches.
            return list;

        }

        /// <summary>
        /// For a Project, a new Project is returned whatever the id. Every other type goes to the
        /// base lookup.
        /// </summary>
        public override T GetEntityById<T>(int id)
        {
            if (typeof(Project).IsAssignableFrom(typeof(T)))
            {
                // No such entity in SQL version
                return (T)(object)new Project();
            }
            else
            {
                return base.GetEntityById<T>(id);
            }
        }


        #endregion
    }
}
