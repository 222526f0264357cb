/*
 * Holds one snapshot of a timebox's metrics: its status, progress and pressure with a status value
 * for each, the number of working days and the current working-day number. Apart from Id, values
 * can be set only through the constructors, and both of them delegate to init. The public
 * constructor first runs the parameterless one and so gets Id 0, while the internal constructor
 * keeps a supplied Id.
 */
using System;

namespace Unity.TimeboxerCore.DTO
{
    public class TimeboxMetricsDTO : AbstractDTO
    {
        private TimeboxStatus _status;
        private double _progress;
        private TimeboxMetricStatus _progressStatus;
        private double _pressure;
        private TimeboxMetricStatus _pressureStatus;
        private int _workingDayCount;
        private int _currentWorkingDayNo;

        /// <summary>
        /// Starts with a closed status and zero progress and pressure. The two metric statuses and
        /// both day numbers keep their default (zero) values.
        /// </summary>
        public TimeboxMetricsDTO()
            : base(0)
        {
            _progress = 0;
            _pressure = 0;
            _status = TimeboxStatus.CLOSED;
        }

        internal TimeboxMetricsDTO(int id, double progress, double pressure, TimeboxStatus status, TimeboxMetricStatus progressStatus, TimeboxMetricStatus pressureStatus, int workingDayCount, int currentWorkingDayNo)
            : base(id)
        {
            init(progress, pressure, status, progressStatus, pressureStatus, workingDayCount, currentWorkingDayNo );
        }

        /// <summary>
        /// Running this() first sets the defaults, but init then overwrites every field, so the
        /// only thing kept from it is the Id of 0.
        /// </summary>
        public TimeboxMetricsDTO(double progress, double pressure, TimeboxStatus status, TimeboxMetricStatus progressStatus, TimeboxMetricStatus pressureStatus, int workingDayCount, int currentWorkingDayNo)
            : this()
        {
            init(progress, pressure, status, progressStatus, pressureStatus, workingDayCount, currentWorkingDayNo);
        }

        /// <summary>
        /// Both constructors call this so the assignments exist in one place. Note that the
        /// parameter order (progress, pressure, status, and so on) differs from the order the
        /// fields are declared in.
        /// </summary>
        private void init(double progress, double pressure, TimeboxStatus status, TimeboxMetricStatus progressStatus, TimeboxMetricStatus pressureStatus, int workingDayCount, int currentWorkingDayNo)
        {
            _progress = progress;
            _pressure = pressure;
            _status = status;
            _progressStatus = progressStatus;
            _pressureStatus = pressureStatus;
            _workingDayCount = workingDayCount;
            _currentWorkingDayNo = currentWorkingDayNo;
        }

        public TimeboxStatus Status
        {
            get
            {
                return _status;
            }
        }

        public double Progress
        {
            get
            {
                return _progress;
            }
        }

        public TimeboxMetricStatus ProgressStatus
        {
            get
            {
                return _progressStatus;
            }
        }

        public double Pressure
        {
            get
            {
                return _pressure;
            }
        }

        public TimeboxMetricStatus PressureStatus
        {
            get
            {
                return _pressureStatus;
            }
        }

        public int WorkingDayCount
        {
            get
            {
                return _workingDayCount;
            }
        }

        public int CurrentWorkingDayNo
        {
            get
            {
                return _currentWorkingDayNo;
            }
        }
    }
}
