/*
 * Reads and saves system parameters through the shared NHibernate session. A parameter is looked
 * up by comparing the stored Name with the enum value's name.
 */
using System.Collections.Generic;

using Unity.TimeboxerCore.Exceptions;
using NHibernate;
using NHibernate.Criterion;
using Unity.TimeboxerCore.DTO;
using Unity.TimeboxerCore.DomainEntities;

namespace Unity.TimeboxerCore.DataAccess.SQLDataAccess
{
    internal class ParameterSQLDAO : SQLDAOBase, IParameterDAO 
    {
        internal ParameterSQLDAO(ISession session) : base(session) { }

        public SystemParameter GetParameter(ParameterType type)
        {
            SystemParameter result = null;

            ICriteria criteria = _session.CreateCriteria(typeof(SystemParameter));
            criteria.Add(Expression.Eq("Name", type.ToString()));
            
            // When no row matches, this returns a new, unsaved parameter with an empty value
            // instead of null, so callers get an object for the requested type in both cases.
            if (criteria.List().Count == 0)
            {
                result = new SystemParameter(type, "");
            }
            else
            {
                result = (SystemParameter)criteria.List()[0];
            }

            return result;
        }

        public void SaveParameter(SystemParameter parameter)
        {
            _session.Save(parameter);
        }
    }
}
