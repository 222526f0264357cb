/*
 * Mentor for timebox property changes. It raises the action whose trigger is the name of the
 * changed property.
 */
using System;
using Unity.TimeboxerCore.DomainEntities;

namespace Unity.TimeboxerCore.Mentor
{
    class TimeboxMentor : AbstractEntityMentor
    {
        public TimeboxMentor(MentorController mc)
            : base (mc)
        {}

        internal override bool DoPropChangeMentoring(string propertyChanged, Object oldValue, Object newValue)
        {
            switch(propertyChanged)
            {
                case "ParentTimebox":
                    Timebox ptoldValue = (Timebox)oldValue;
                    Timebox ptnewValue = (Timebox)newValue;

                    // Parents are compared by Id, with a missing parent counting as 0, so an
                    // action is raised only when the Id differs. The message receives the old and
                    // new titles, with "<None>" for a missing parent.
                    if ((ptoldValue == null ? 0 : ptoldValue.Id) != (ptnewValue == null ? 0 : ptnewValue.Id))
                    {
                        return PerformMentorAction(propertyChanged, ptoldValue == null ? "<None>" : ptoldValue.Title, ptnewValue == null ? "<None>" : ptnewValue.Title);
                    }
                    break;
                default:
                    // Any other property raises its action every time, passing the raw old and new
                    // values as format arguments.
                    return PerformMentorAction(propertyChanged, oldValue, newValue); 
            }

            return true;
        }
    }
}
