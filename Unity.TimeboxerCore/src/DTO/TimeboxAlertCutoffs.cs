/*
 * Holds four integer thresholds: a warning level and a critical level for each of two measures,
 * load and musts. The constructor sets all four, and each one also has a public setter, so the
 * values can change after creation. Nothing here checks that a warning cutoff stays below its
 * critical one.
 */
namespace Unity.TimeboxerCore.DTO
{
    public class TimeboxAlertCutoffs
    {
        private int _loadWarningCutoff;
        private int _loadCriticalCutoff;
        private int _mustsWarningCutoff;
        private int _mustsCriticalCutoff;
    
        public int LoadWarningCutoff
        {
            get { return _loadWarningCutoff; }
            set { _loadWarningCutoff = value; }
        }
    
        public int LoadCriticalCutoff
        {
            get { return _loadCriticalCutoff; }
            set { _loadCriticalCutoff = value; }
        }
    
        public int MustsWarningCutoff
        {
            get { return _mustsWarningCutoff; }
            set { _mustsWarningCutoff = value; }
        }
    
        public int MustsCriticalCutoff
        {
            get { return _mustsCriticalCutoff; }
            set { _mustsCriticalCutoff = value; }
        }
    
        /// <summary>
        /// The arguments go in field order: load warning, load critical, musts warning, musts
        /// critical.
        /// </summary>
        public TimeboxAlertCutoffs(int loadWarningCutoff, int loadCriticalCutoff,
                                   int mustsWarningCutoff, int mustsCriticalCutoff)
        {
            _loadWarningCutoff = loadWarningCutoff;
            _loadCriticalCutoff = loadCriticalCutoff;
            _mustsWarningCutoff = mustsWarningCutoff;
            _mustsCriticalCutoff = mustsCriticalCutoff;
        }
    }
}
