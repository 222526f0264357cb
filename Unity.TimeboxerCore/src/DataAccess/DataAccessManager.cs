/*
 * Keeps one project database open by working on a temporary copy. Creating or opening a project
 * copies the default or chosen file into a GUID-named temp file, and saving copies that temp file
 * back out and reopens it. InitialiseTempDb is the shared path: it clears the previous session and
 * temp file, opens a SQLite session on the new copy, and compares the file's version with the
 * engine version. Older files that have upgrade scripts raise FileUpgradeNeeded, so a handler can
 * cancel the upgrade or change the backup before the scripts run on the copy. Newer files are
 * refused. Callers reach the database through CurrentSession.
 */
using System;
using System.IO;
using NHibernate;
using NHibernate.Cfg;
using NHibernate.Criterion;

using Unity.TimeboxerCore.Exceptions;
using Unity.TimeboxerCore.DataAccess.SQLDataAccess;
using Unity.TimeboxerCore.DataAccess.Upgrade;
using System.Collections.Generic;

namespace Unity.TimeboxerCore.DataAccess
{
    /// <summary>
    /// Data Access Manager
    /// </summary>
    internal class DataAccessManager
    {
        internal IDASession CurrentSession
        {
            get
            {
                // There is no session until CreateProject or OpenProject has run.
                if (_daSession == null)
                {
                    throw new SessionUninitialisedException("");
                }
                // BeginUOW is called on every read of this property, not only the first.
                _daSession.BeginUOW();
                return _daSession;
            }
        }

        private IDASession                          _daSession;
        private static DataAccessManager            _theDataAccessManager;
        private FileUpgradeHandler                  m_FileUpgradeHandler;

        public event FileUpgradeHandler FileUpgradeNeeded
        {
            // Synchronized accessors lock on the instance, so concurrent add and remove calls
            // cannot interleave their read-combine-write of the delegate field.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                m_FileUpgradeHandler = (FileUpgradeHandler)System.Delegate.Combine(m_FileUpgradeHandler, value);
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                m_FileUpgradeHandler = (FileUpgradeHandler)System.Delegate.Remove(m_FileUpgradeHandler, value);
            }
        }

        private string DefaultDbFileName
        {
            get
            {
                // With the DefaultDatabase setting at its default, this resolves to normal.tbx in
                // the executable's folder.
                return TimeboxerConfiguration.ApplicationExeFolder + "\\" + Properties.Settings.Default.DefaultDatabase;
            }
        }

		private string				_tmpDb = "";		// temporary project file being used in the editor

		/// <summary>
		/// Constructor
		/// </summary>
        private DataAccessManager()
        {
			// A new GUID for each instance gives each working copy its own file name in the
			// application data folder.
			_tmpDb = TimeboxerConfiguration.ApplicationDataFolder + "\\" + Guid.NewGuid().ToString() + ".tbxtmp";
            // This empty handler gives m_FileUpgradeHandler a target, so InitialiseTempDb can
            // raise the event even when no outside code has subscribed.
            FileUpgradeNeeded += new FileUpgradeHandler(DataAccessManager_FileUpgradeNeeded);
        }

        ~DataAccessManager()
        {
            // The finalizer closes any session and deletes the working copy.
            ClearTempDb();
        }

        /// <summary>
        /// Get the instance of the Data Access Manager
        /// </summary>
        /// <returns></returns>
        internal static DataAccessManager GetInstance()
        {
            // The instance is created on the first call and returned on every later call. No
            // locking is done.
            if (_theDataAccessManager == null)
            {
                _theDataAccessManager = new DataAccessManager();
            }

            return _theDataAccessManager;
        }

        /// <summary>
        /// Create a new project
        /// </summary>
        internal void CreateProject()
        {
			InitialiseTempDb(DefaultDbFileName);
        }

        /// <summary>
        /// Open an existing project from the passed file name.
        /// </summary>
        /// <param name="name">Passed name</param>
        /// <exception cref="FileNotFoundException">Thrown if file does not exist.</exception>
        internal void OpenProject(string name)
        {
			// The check runs before anything is cleared, so a missing file leaves the current
			// project and its temp copy untouched.
			if (!File.Exists(name))
            {
                throw new FileNotFoundException("", name);
            }

            InitialiseTempDb(name);
        }

        internal void SaveProject(string name)
        {
            // The session is closed and dropped before the copy. InitialiseTempDb then replaces
            // the temp file with a fresh copy of the saved file and opens a new session on it.
            _daSession.CloseSession();
            _daSession = null;

			File.Copy(_tmpDb, name, true);

            InitialiseTempDb(name);
        }

        internal bool ProjectHasChanges 
        { 
            get
            {
                // This needs an open project, because it reads _daSession directly and does not go
                // through the null check in CurrentSession.
                return _daSession.HasChanges;
            }
            set
            {
                _daSession.HasChanges = value;
            }
        }

		private void InitialiseTempDb(string sourceDb)
		{
			// The old session must be closed and the old temp file deleted before the source is
			// copied over the shared _tmpDb path.
			ClearTempDb();
			File.Copy(sourceDb,_tmpDb, true);
            if (_daSession == null)
            {
                _daSession = new SQLiteDASession(_tmpDb);
                // The version is read from the copy. The version check below decides whether to
                // upgrade, refuse or simply open the file.
                Version fileVersion = _daSession.FileVersion;
                if (fileVersion < TimeboxerConfiguration.EngineVersion)
                {
                    UpgradeScriptChecker scrChecker = new UpgradeScriptChecker();
                    IDictionary<Version, string> scrs = scrChecker.GetUpgradeScripts(fileVersion);
                    // An older file with no upgrade scripts is opened as it is.
                    if (scrs.Count > 0)
                    {
                        // The proposed backup path adds .tbxbak to the source name, so plan.tbx
                        // would be backed up as plan.tbx.tbxbak. Handlers may change the path or
                        // set either cancel flag.
                        FileUpgradeEventArgs fuArgs = new FileUpgradeEventArgs(fileVersion, false, false, sourceDb + ".tbxbak");
                        m_FileUpgradeHandler(this, fuArgs);
                        if (fuArgs.CancelUpgrade)
                        {
                            // Cancelling discards the old file and loads a fresh default project
                            // instead.
                            CreateProject();
                            return;
                        }
                        if (!fuArgs.CancelBackup)
                        {
                            // The backup is copied from the source file, which has not changed,
                            // because the scripts only ever run against the temp copy.
                            File.Copy(sourceDb, fuArgs.BackupFilePath, true);
                        }
                        UpgradeScriptExecuter exec = new UpgradeScriptExecuter(_tmpDb);
                        exec.Execute(scrs.Values);
                        // The upgraded copy is written over the source and reopened, which runs
                        // the version check again on the upgraded file.
                        SaveProject(sourceDb);
                    }
                }
                else if (fileVersion > TimeboxerConfiguration.EngineVersion)
                {
                    // The manager switches to a default project before throwing, so a session is
                    // still open after the exception.
                    CreateProject();
                    throw new FileVersionNotSupportedException("");
                }
            }
			
		}

		private void ClearTempDb()
		{
            // The session is closed before the delete so the file is no longer held by it.
            if (_daSession != null)
            {
                _daSession.CloseSession();
                _daSession = null;
            }
			if ((_tmpDb != "") && File.Exists(_tmpDb))
			{
				File.Delete(_tmpDb);		// don't want old file lying around in temp.
			}

		}

        private void DataAccessManager_FileUpgradeNeeded(object sender, FileUpgradeEventArgs e)
        {
        }

    }
}
