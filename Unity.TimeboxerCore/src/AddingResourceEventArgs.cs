/*
 * Carries the short name of a resource that is about to be added, plus a Cancel flag that starts
 * false and that a handler can set to true.
 */
using System;

namespace Unity.TimeboxerCore
{
    public class AddingResourceEventArgs : System.EventArgs
    {
        private bool _cancel; // Property for canceling the operation
        private string _shortName;

        public AddingResourceEventArgs(string shortName)
        {
            _cancel = false;
            _shortName = shortName;
        }

        public bool Cancel
        {
            get { return _cancel; }
            set { _cancel = value; }
        }

        public string ShortName
        {
            get { return _shortName; }
        }
    }
}
