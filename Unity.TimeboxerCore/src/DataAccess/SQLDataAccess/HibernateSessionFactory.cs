/*
 * Opens NHibernate sessions against a named database. The configuration file beside the executable
 * is loaded once, in the static constructor. Each OpenSession call then sets the connection string
 * by formatting the settings mask with the database name, builds a new session factory from the
 * configuration and opens a session on it.
 */
using System;
using NHibernate;
using NHibernate.Cfg;
using Unity.TimeboxerCore.Exceptions;

namespace Unity.TimeboxerCore.DataAccess.SQLDataAccess
{
    class HibernateSessionFactory
    {
        private static Configuration _cfg;
        
        private static ISessionFactory _sessionFactory;

        public static ISession OpenSession(String db)
        {

            string masks = Properties.Settings.Default.ConnectionStringMask;
            _cfg.Properties["connection.connection_string"] = String.Format(masks, db);
            _sessionFactory = _cfg.BuildSessionFactory();
            return _sessionFactory.OpenSession();
        }

        static HibernateSessionFactory()
        {
            _cfg = new Configuration().Configure(@TimeboxerConfiguration.ApplicationExeFolder + @"\" + @Properties.Settings.Default.NHibernateConfigFile);

        }
    }
}
