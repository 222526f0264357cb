/*
 * A serializable mentor action holding a trigger string, an action type and a message, all freely
 * settable. Clone gives a shallow copy whose strings are shared references, which is harmless
 * because strings are immutable.
 */
using System;

namespace Unity.TimeboxerCore.Mentor {
    [Serializable]
    public class MentorAction : ICloneable {
        private string _trigger;
        private MentorActionType _actionType;
        private string _message;

        public string Trigger {
            get { return _trigger; }
            set { _trigger = value; }
        }

        public MentorActionType ActionType {
            get { return _actionType; }
            set { _actionType = value; }
        }

        public string Message {
            get { return _message; }
            set { _message = value; }
        }

        /// <summary>
        /// Returns object, so callers must cast the result back to MentorAction.
        /// </summary>
        public Object Clone() {
            return this.MemberwiseClone();
        }
    }
}
