/*
 * Base for mentors that react to entity property changes. The constructor loads the mentor actions
 * for the concrete subclass type and keys them by trigger. PerformMentorAction formats the
 * matching action's message and hands the action to the controller, whose answer it returns.
 */
using System;
using System.Collections.Generic;

namespace Unity.TimeboxerCore.Mentor
{
    abstract class AbstractEntityMentor
    {
        private MentorController _mc;
        private IDictionary<String, MentorAction> _actions;

        abstract internal bool DoPropChangeMentoring(string propertyChanged, Object oldValue, Object newValue);

        internal AbstractEntityMentor(MentorController mc)
            : base()
        {
            _mc = mc;
            _actions = new Dictionary<String, MentorAction>();

            MentorActionFactory factory = new MentorActionFactory();
            IList<MentorAction> actionsFromXMLFile = factory.CreateMentorActions(this.GetType());
            foreach (MentorAction ma in actionsFromXMLFile)
            {
                // If two actions share a trigger, the later one replaces the earlier.
                _actions[ma.Trigger] = ma;
            }
        }

        protected internal bool PerformMentorAction(String trigger, params object[] args)
        {
            // The indexer throws KeyNotFoundException when no action has this trigger.
            MentorAction maFromIndex = _actions[trigger];
            // The message is formatted on a clone, so the stored template stays intact for later
            // calls.
            MentorAction ma = (MentorAction)maFromIndex.Clone();

            if (args != null)
            {
                ma.Message = String.Format(maFromIndex.Message, args);
            }

            return _mc.RaiseMentorAction(ma);
        }
    }
}
