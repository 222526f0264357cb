/*
 * Carries the version of an outdated project file to FileUpgradeNeeded handlers and carries their
 * choices back. After raising the event, DataAccessManager reads CancelUpgrade, CancelBackup and
 * BackupFilePath, so handlers answer by setting these members.
 */
using System;

namespace Unity.TimeboxerCore
{
	/// <summary>
	/// Summary description for FileUpgradeEventArgs.
	/// </summary>
    public class FileUpgradeEventArgs : EventArgs
    {
        private Version     _fileVersion;
        private bool        _cancelUpgrade;
        private bool        _cancelBackup;
        private string      _backupFilePath;

        public FileUpgradeEventArgs(Version v, bool cancelUpgrade, bool cancelBackup, string backupFilePath)
        {
            _fileVersion    = v;
            _cancelUpgrade  = cancelUpgrade;
            _cancelBackup   = cancelBackup;
            _backupFilePath = backupFilePath;
        }

        /// <summary>
        /// The short form leaves both flags false and sets no backup path.
        /// </summary>
        public FileUpgradeEventArgs(Version v) : this(v,false,false,"")
        {
        }

        public Version FileVersion
        {
            get { return _fileVersion; }
        }

        public bool CancelUpgrade
        {
            get { return _cancelUpgrade; }
            set { _cancelUpgrade = value; }
        }

        /// <summary>
        /// When this is true, the manager skips copying the original file before running upgrade
        /// scripts.
        /// </summary>
        public bool CancelBackup
        {
            get { return _cancelBackup; }
            set { _cancelBackup = value; }
        }

        public string BackupFilePath
        {
            get { return _backupFilePath; }
            set { _backupFilePath = value; }
        }
    }
}
