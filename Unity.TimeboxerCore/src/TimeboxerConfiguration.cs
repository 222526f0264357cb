/*
 * Static access to the folders and shared settings used by the core. It gives a per-user
 * application data folder, which it creates when absent, the folder holding this assembly, and the
 * system temp path. It also holds one shared set of timebox alert cutoffs and reports the assembly
 * version as the engine version.
 */
using System;
using Unity.TimeboxerCore.DTO;
using System.Reflection;
using System.IO;

namespace Unity.TimeboxerCore
{
    public class TimeboxerConfiguration
    {
        public static string ApplicationDataFolder
        {
            get
            {
                // Plain string concatenation adds no separator, so the relative-path setting has
                // to supply its own leading one.
                String _appDataFolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData)
                                        + Properties.Settings.Default.AppDataFolderRelativePath;
                // The folder is checked and created on every read, so callers always receive a
                // folder that exists. CreateDirectory also creates any missing intermediate
                // folders.
                if (!Directory.Exists(_appDataFolder))
                {
                    Directory.CreateDirectory(_appDataFolder);
                }
                return _appDataFolder;
            }
        }
        public static string ApplicationExeFolder
        {
            get
            {
                // This is the location of the executing core assembly, which need not be the host
                // program's own folder.
                String _appDataFolder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                return _appDataFolder;
            }
        }
        public static string TempFolder
        {
            get
            {
                String _tempFolder = Path.GetTempPath();
                return _tempFolder;
            }
        }

        /// <summary>
        /// Null until some caller sets it, and one value is shared by every user of this static
        /// class.
        /// </summary>
        private static TimeboxAlertCutoffs _timeboxAlertCutoffs = null;
        public static TimeboxAlertCutoffs TimeboxAlertCutoffs
        {
            get
            {
                return _timeboxAlertCutoffs;
            }
            set
            {
                _timeboxAlertCutoffs = value;
            }
        }

        // The assembly for the TimeboxerCore manages the version across the product.
        // We store this with files managed by the TimeboxerCore (data files, temp files).
        public static Version EngineVersion
        {
            get
            {
                // The version comes from this core assembly, not from the program that loads it.
                return Assembly.GetExecutingAssembly().GetName().Version;
            }
        }
    }
}
