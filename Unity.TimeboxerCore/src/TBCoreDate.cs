/*
 * Supplies the application's idea of today. One shared instance holds a time offset, and Today
 * returns the current local date at midnight plus that offset. The ShiftDate overloads replace the
 * offset rather than add to it.
 */
using System;

namespace Unity.TimeboxerCore
{
    public class TBCoreDate
    {
        private TimeSpan _dateDiff;

        private static TBCoreDate _theTBCoreDate;

        private TBCoreDate()
        {
            _dateDiff = new TimeSpan(0);
        }

        // <remarks>
        // You shouldn't ever have to call this method.  It is bootstrapped by the Inversion 
        // of Controll Framework
        // </remarks>
        public static TBCoreDate GetInstance()
        {
            if (_theTBCoreDate == null)
            {
                _theTBCoreDate = new TBCoreDate();
            }

            return _theTBCoreDate;
        }

        /// <summary>
        /// Drops the time of day; for example, 14:30 on any day becomes 00:00 of that same day.
        /// </summary>
        public static DateTime DateTimeToDate(DateTime d)
        {
            return new DateTime(d.Year, d.Month, d.Day, 0, 0, 0); 
        }

        public DateTime Today
        {
            get
            {
                DateTime now = DateTime.Now;
                DateTime nowWithoutTime = new DateTime(now.Year, DateTime.Now.Month, DateTime.Now.Day, 0, 0, 0);
                // The offset is added after midnight is taken, so an offset that includes hours
                // moves Today off midnight. For example, an offset of 1 day 6 hours gives tomorrow
                // at 06:00.
                DateTime todayAdjusted = nowWithoutTime.Add(_dateDiff);
                return todayAdjusted;
            }
        }

        /// <summary>
        /// Every overload overwrites the previous offset. For example, shifting by 1 day and then
        /// by 2 days leaves an offset of 2 days, not 3.
        /// </summary>
        public void ShiftDate(long ticks)
        {
            _dateDiff = new TimeSpan(ticks);
        }

        public void ShiftDate(int days, int hours, int minutes, int seconds, int milliseconds)
        {
            _dateDiff = new TimeSpan(days, hours, minutes, seconds, milliseconds);
        }

        public void ShiftDate(int days, int hours, int minutes, int seconds)
        {
            _dateDiff = new TimeSpan(days, hours, minutes, seconds);
        }

        /// <summary>
        /// In this overload the first argument is hours, not days, matching the three-argument
        /// TimeSpan constructor.
        /// </summary>
        public void ShiftDate(int hours, int minutes, int seconds)
        {
            _dateDiff = new TimeSpan(hours, minutes, seconds);
        }

        public void ShiftDate(TimeSpan timeDiff)
        {
            ShiftDate( timeDiff.Days, timeDiff.Hours, 0, 0); 
        }
    }
}
