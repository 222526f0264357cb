/*
 * Decides whether a task property change may go ahead. A MoSCoW change away from MUST, closing an
 * open task, and any RevisedEstimate change are passed to PerformMentorAction, and its result is
 * returned. Every other change returns true.
 */
using Unity.TimeboxerCore.DataAccess;
using Unity.TimeboxerCore.DomainEntities;
using Unity.TimeboxerCore.DTO;

namespace Unity.TimeboxerCore.Mentor
{
    internal class TaskMentor : AbstractEntityMentor
    {
        public TaskMentor(MentorController mc) : base(mc)
        {
        }

        internal override bool DoPropChangeMentoring(string propertyChanged, object oldValue, object newValue)
        {
            switch (propertyChanged)
            {
                case "MoSCoW":
                    // For example, a change from MUST to WONT is mentored, while a change from
                    // SHOULD to WONT returns true without asking.
                    if ((MoSCoW)oldValue == MoSCoW.MUST && (MoSCoW)newValue != MoSCoW.MUST)
                    {
                        return PerformMentorAction(propertyChanged, null);
                    }
                    break;
                case "Closed":
                    if (!(bool)oldValue && (bool)newValue)
                    {
                        return PerformMentorAction(propertyChanged, null);
                    }
                    break;
                case "RevisedEstimate":
                    return PerformMentorAction(propertyChanged, null);
                default:
                    break;
            }
            return true;
        }
    }
}
