/*
 * Passes a message and the name of the related property to subscribers, who can set Continue to
 * false. Continue starts as true, so doing nothing means carry on.
 */
using System;

namespace Unity.TimeboxerCore
{
	/// <summary>
	/// Summary description for MentorEventArgs.
	/// </summary>
    public class MentorEventArgs : EventArgs
    {
        private string      _message;
        private string      _property;
        private bool        _continue;

        public MentorEventArgs(string message, string property)
        {
            _message = message;
            _property = property;
            _continue = true;
        }

        public string Message
        {
            get { return _message; }
        }

        public string Property
        {
            get { return _property; }
        }

        public bool Continue
        {
            get { return _continue; }
            set { _continue = value; }
        }
    }
}
