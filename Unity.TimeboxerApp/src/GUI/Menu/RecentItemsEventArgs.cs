/*
 * Event data carrying one file name, set once in the constructor and exposed read-only through
 * File; a null name is stored as given.
 */
using System;

namespace Unity.TimeboxerApp.GUI.Menu
{
    public class RecentItemsEventArgs:EventArgs
    {
        #region Fields

        private string _fileName;

        #endregion

        #region Constructors

        public RecentItemsEventArgs(string file)
        {
            _fileName = file;
        }
	
        #endregion

        #region Properties
	
        public string File
        {
            get { return _fileName; }
        }

        #endregion
    }
}
