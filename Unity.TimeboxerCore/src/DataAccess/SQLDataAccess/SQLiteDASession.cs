/*
 * Wraps one NHibernate session over a SQLite database and hands out four DAOs that all share that
 * session. The constructor opens the session before it builds the DAOs, because each DAO receives
 * the session when it is constructed. The flush mode is manual, so changes reach the database only
 * when CommitChanges flushes them. FileVersion does not read through the session; it opens a
 * separate raw SQLite connection built from the session's connection string and reads the version
 * string there.
 */
using System;
using System.Configuration;
using System.Data.SQLite;
using NHibernate;
using Unity.TimeboxerCore.DomainEntities;
using Configuration=NHibernate.Cfg.Configuration;

namespace Unity.TimeboxerCore.DataAccess.SQLDataAccess
{
  internal class SQLiteDASession : IDASession
  {
    private ISession _session;
    private String _db;
    private bool _hasChanges;

    private ITimeboxDAO _timeboxDao;
    private IParameterDAO _parameterDao;
    private IResourceDAO _resourceDao;
    private ITaskDAO _taskDao;

    
    internal SQLiteDASession(String db)
    {
      _db = db;
      // _session is still null here, so this call opens the session. The call also sets HasChanges
      // to true, which is why the next line resets it.
      CommitChanges(); //Create session
      _hasChanges = false;
      _parameterDao = new ParameterSQLDAO(_session);
      _timeboxDao = new TimeboxSQLDAO(_session);
      _resourceDao = new ResourceSQLDAO(_session);
      _taskDao = new TaskSQLDAO(_session);
    }

    public bool HasChanges
    {
      get { return _hasChanges; }
	    set { _hasChanges = value; }
    }

    public Version FileVersion
    {
        get
        {
            // This default is returned unchanged when the version query yields no row.
            Version v = new Version(0, 0, 0, 1);
            BeginUOW();
            using (SQLiteConnection _sqlite = new SQLiteConnection(_session.Connection.ConnectionString))
            {
                SQLiteCommand _command = new SQLiteCommand(_sqlite);
                _command.CommandText = Properties.Settings.Default.VersionCheck;
                _sqlite.Open();
                SQLiteDataReader _reader = _command.ExecuteReader();
                if (_reader.Read())
                {
                    v = new Version(_reader[0].ToString());
                }
                // An open reader keeps its statement and the lock on the file after the connection is disposed.
                _reader.Close();
            }
            EndUOW();
            return v;
        }
    }

    public ITimeboxDAO GetTimeboxDAO()
    {
      return _timeboxDao;
    }

    public ITaskDAO GetTaskDAO()
    {
      return _taskDao;
    }
    
    public IResourceDAO GetResourceDAO()
    {
      return _resourceDao;
    }
    
    public IParameterDAO GetParameterDAO()
    {
      return _parameterDao;
    }

    public void CommitChanges()
    {
      if (_session == null) 
      {
        _session = HibernateSessionFactory.OpenSession(_db);
        _session.FlushMode = FlushMode.Manual;
      }

      // This is set before the flush, so it stays true even if the flush throws.
      HasChanges = true;
      
      if (_session != null) 
      {
        if (!_session.IsConnected) 
        {
        	_session.Reconnect();
        }
        // Any exception from the flush is passed on, so callers learn that a save
        // failed.
        _session.Flush();
      }
    }

    public void BeginUOW()
    {
    }

    public void EndUOW()
    {
    }
    
    /// <summary>
    /// Flushes pending changes before closing. Any exception from the flush or the close is
    /// swallowed.
    /// </summary>
    public void CloseSession()
    {
      if (_session != null && _session.IsOpen)
      {
        try 
        {
          _session.Flush();
          _session.Close();
        }
        catch (Exception) {}        
      }
    }
  }
}
