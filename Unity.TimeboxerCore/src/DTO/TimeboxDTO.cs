/*
 * Base for timebox DTOs, holding title, objective, start and end dates, notes, parent id, status,
 * available man-days and an alert status. Title, objective, dates, notes and parent id have
 * setters. Status, AvailableManDays and AlertStatus can be set only through a constructor. The
 * public constructor passes id 0 to the internal one, which accepts a stored id, and
 * LeafTimeboxDTO calls both of them.
 */
using System;

namespace Unity.TimeboxerCore.DTO {
    public abstract class TimeboxDTO : AbstractDTO {
        private DateTime _endDate;
        private string _objective;
        private DateTime _startDate;
        private string _title;
        private string _notes;
        private int _parentId;
        
        private TimeboxStatus _status;
        private double _availableManDays;
        private AlertStatus _alertStatus;
        
        /// <summary>
        /// The end date is read from the clock before the start date, so the start can come out a
        /// tick later than the end. _parentId, _status, _availableManDays and _alertStatus keep
        /// their type defaults.
        /// </summary>
        public TimeboxDTO()
            : base(0) {
            _endDate = System.DateTime.Now;
            _objective = "";
            _startDate = System.DateTime.Now;
            _title = "";
            _notes = "";
        }

        public TimeboxDTO(string title, string objective, DateTime startDate, DateTime endDate,
                          int parentId, string notes, TimeboxStatus status, double availableManDays, AlertStatus alertStatus)
            : this(0, title, objective, startDate, endDate,
                   parentId, notes, status, availableManDays, alertStatus) {
        }
        // Only can be used within the package
        internal TimeboxDTO(int id, string title, string objective, DateTime startDate, DateTime endDate,
                          int parentId, string notes, TimeboxStatus status, double availableManDays, AlertStatus alertStatus)
            : base(id) {
            this._endDate = endDate;
            this._objective = objective;
            this._startDate = startDate;
            this._title = title;
            this._parentId = parentId;
            this._status = status;
            this._notes = notes;
            this._availableManDays = availableManDays;
            this._alertStatus = alertStatus;
        }

        /// <summary>
        /// The setter does not compare the new value with StartDate, so any ordering between the
        /// two dates is left to the caller.
        /// </summary>
        public DateTime EndDate {
            get {
                return _endDate;
            }
            set {
                _endDate = value;
            }
        }
        public string Objective {
            get {
                return _objective;
            }
            set {
                _objective = value;
            }
        }
        public DateTime StartDate {
            get {
                return _startDate;
            }
            set {
                _startDate = value;
            }
        }
        public string Title {
            get {
                return _title;
            }
            set {
                _title = value;
            }
        }
        public string Notes {
            get {
                return this._notes;
            }
            set {
                _notes = value;
            }
        }
        public int ParentId {
            get {
                return _parentId;
            }
            set {
                _parentId = value;
            }
        }
        /// <summary>
        /// Read-only here, so a status change needs a new DTO built through a constructor.
        /// </summary>
        public TimeboxStatus Status {
            get {
                return _status;
            }
        }
        public double AvailableManDays
        {
            get
            {
                return _availableManDays;
            }
        }
        public AlertStatus AlertStatus {
            get {
                return _alertStatus;
            }
        }
    }
}
