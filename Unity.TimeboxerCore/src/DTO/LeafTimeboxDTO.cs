/*
 * Describes a leaf timebox by adding two read-only man-day figures, allocated and total, to the
 * shared timebox data. Every constructor hands the common fields to TimeboxDTO. The internal
 * constructor also carries an existing id, and the public one takes the base path that sets id 0.
 * Neither figure has a setter, so both come only from the constructors.
 */
using System;
using Unity.TimeboxerCore.DomainEntities;

namespace Unity.TimeboxerCore.DTO {
    public class LeafTimeboxDTO : TimeboxDTO {
        private double _allocedManDays;
        private double _totalManDays;

        /// <summary>
        /// Leaves both man-day figures at 0 and relies on the base defaults of empty strings and
        /// dates read from DateTime.Now.
        /// </summary>
        public LeafTimeboxDTO()
            : base() {
        }
        // Only can be used within the package
        internal LeafTimeboxDTO(int id, string title, string objective, DateTime startDate, DateTime endDate,
                          int parentId, string notes, TimeboxStatus status, double allocedManDays,
                          double totalManDays, double availableManDays, AlertStatus alertStatus)
            : base(id, title, objective, startDate, endDate, parentId, notes, status, availableManDays, alertStatus) {
            // Stored exactly as given, with no check that the allocated figure stays within the
            // total.
            _allocedManDays = allocedManDays;
            _totalManDays = totalManDays;
        }

        public LeafTimeboxDTO(string title, string objective, DateTime startDate, DateTime endDate,
                          int parentId, string notes, TimeboxStatus status, double allocedManDays,
                          double totalManDays, double availableManDays, AlertStatus alertStatus)
            : base(title, objective, startDate, endDate, parentId, notes, status, availableManDays, alertStatus) {
            _allocedManDays = allocedManDays;
            _totalManDays = totalManDays;
        }


        public double AllocedManDays {
            get {
                return _allocedManDays;
            }
        }
        public double TotalManDays {
            get {
                return _totalManDays;
            }
        }
    }
}
