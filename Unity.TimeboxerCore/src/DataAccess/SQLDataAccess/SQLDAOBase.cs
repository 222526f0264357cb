/*
 * Base for the SQL DAOs, holding the session that the subclasses query through.
 */
using NHibernate;
using NHibernate.Criterion;
using Unity.TimeboxerCore.Exceptions;

namespace Unity.TimeboxerCore.DataAccess.SQLDataAccess
{
    internal class SQLDAOBase : IDAO
    {

        protected ISession _session;
        
        internal SQLDAOBase(ISession session)
        {
            _session = session;
        }

        public virtual T GetEntityById<T>(int id)
        {
            T entity = default(T);

            // An id of zero or less is never sent to the session and gives default(T), which is
            // null for reference types.
            if (id > 0)
            {
                entity = (T)_session.Get(typeof(T), id);
            }

            return entity;
        }
    }
}
