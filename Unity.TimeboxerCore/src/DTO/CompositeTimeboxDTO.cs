/*
 * Extends the timebox transfer object with a list of child timebox DTOs. Each of the three
 * constructors creates an empty list, and there is no setter, so ChildTimeboxes is never null. The
 * overload that takes an id is internal, while the one without an id is public. Both pass every
 * other field to the base unchanged.
 */
using System;
using System.Collections.Generic;

namespace Unity.TimeboxerCore.DTO
{
    ///<summary>
    ///Data transfer object for a composite Timebox
    ///</summary>
    public class CompositeTimeboxDTO : TimeboxDTO
    {
        private IList<TimeboxDTO> _childTimeboxes;

        ///<summary>Default constructor</summary>
        public CompositeTimeboxDTO()
        {
            _childTimeboxes = new List<TimeboxDTO>();
        }

        ///<summary>Constructor
        ///</summary>
        internal CompositeTimeboxDTO(int id, string title, string objective, DateTime startDate, DateTime endDate, int parentId,
        string notes, TimeboxStatus status, double availableManDays, AlertStatus alertStatus)
            : base(id, title, objective, startDate, endDate, parentId, notes,
            status, availableManDays, alertStatus)
        {
            _childTimeboxes = new List<TimeboxDTO>();
        }

        ///<summary>Constructor
        ///</summary>
        public CompositeTimeboxDTO(string title, string objective, DateTime startDate, DateTime endDate, int parentId,
        string notes, TimeboxStatus status, double availableManDays, AlertStatus alertStatus)
            : base(title, objective, startDate, endDate, parentId, notes,
            status, availableManDays, alertStatus)
        {
            _childTimeboxes = new List<TimeboxDTO>();
        }

        ///<summary>The child timeboxes</summary>
        public IList<TimeboxDTO> ChildTimeboxes
        {
            // Returns the live list rather than a copy, so callers add or remove children on it
            // directly.
            get { return _childTimeboxes; }
        }
    }
}
