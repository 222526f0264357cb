/*
 * Runs a list of SQL scripts against one database. The constructor opens an NHibernate session
 * only to obtain its connection string. Execute then runs each script over its own SQLite
 * connection and disconnects the session at the end.
 */
using System.Collections.Generic;
using NHibernate;
using System.Data.SQLite;

namespace Unity.TimeboxerCore.DataAccess.Upgrade
{
    public  class UpgradeScriptExecuter
    {
        private string _sourceDb;
        private ISession _session;

        public UpgradeScriptExecuter(string sourceDb)
        {
            _sourceDb = sourceDb;
            _session = SQLDataAccess.HibernateSessionFactory.OpenSession(_sourceDb);
            _session.FlushMode = FlushMode.Auto;
        }

        public void Execute(ICollection<string> scripts)
        {
            foreach(string ddl in scripts)
            {
                // Every script gets a fresh connection, and the scripts run in collection order.
                // If a script throws, the loop stops before the later scripts run.
                using (SQLiteConnection conn = new SQLiteConnection(_session.Connection.ConnectionString))
                {
                    SQLiteCommand command = new SQLiteCommand(conn);
                    command.CommandText = ddl;
                    conn.Open();
                    command.ExecuteScalar();
                    conn.Close();
                }
            }
            _session.Disconnect();
        }
    }
}
