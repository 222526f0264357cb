/*
 * Pairs a timebox, whose id is passed to the base as the DTO id, with its working week and a list
 * of non-working dates. A caller can replace WorkingWeek, but the list reference is fixed after
 * construction.
 */
using System;
using System.Collections.Generic;

namespace Unity.TimeboxerCore.DTO {
    public class TimeboxWorkingDaysDTO : AbstractDTO {
        private WorkingWeek _workingWeek;
        private IList<DateTime> _nonWorkingDays;

        public WorkingWeek WorkingWeek {
            get {
                return _workingWeek;
            }
            set {
                _workingWeek = value;
            }
        }

        public IList<DateTime> NonWorkingDays {
            get {
                return _nonWorkingDays;
            }
        }

        /// <summary>
        /// Starts with an empty list and no WorkingWeek, leaving both to be filled in later.
        /// </summary>
        public TimeboxWorkingDaysDTO() {
            _nonWorkingDays = new List<DateTime>();
        }

        public TimeboxWorkingDaysDTO(int timeboxId, WorkingWeek workingWeek, IList<DateTime> nonWorkingDays)
            : base(timeboxId) {
            this._workingWeek = workingWeek;
            // Keeps the caller's list reference, so later changes made through either side are
            // seen by both.
            this._nonWorkingDays = nonWorkingDays;

        }

        /// <summary>
        /// Copies the set into a fresh list, so the list follows the set's enumeration order and
        /// does not track later changes to the set.
        /// </summary>
        public TimeboxWorkingDaysDTO(int timeboxId, WorkingWeek workingWeek, ISet<DateTime> nonWorkingDays)
            : this(timeboxId, workingWeek, new List<DateTime>()) {
            // Remap the ISet to IList<DateTime>
            foreach (DateTime nonWorkingDay in nonWorkingDays) {
                _nonWorkingDays.Add(nonWorkingDay);
            }

        }
    }
}
