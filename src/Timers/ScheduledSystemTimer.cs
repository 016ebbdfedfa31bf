using System;
using System.Linq;

namespace Alrato.Telamon.Framework.General.Timers
{
    public class ScheduledSystemTimer : FireOnceSystemTimer
    {
        /// <summary>
        /// Sets the next firing counter.
        /// </summary>
        /// <param name="ts"></param>
        public void SetTimeSpan(TimeSpan ts)
        {
            this.Interval = ts;
        }

        /// <summary>
        /// Sets timer to fire next at a specific time of day.  If the time has already passed for today,
        /// calculates for tomorrow.  Times should be given without a date component.
        /// </summary>
        /// <param name="ts">the time of day this timer should fire at</param>
        public void SetTimeInDay(TimeSpan ts)
        {
            DateTime dt = DateTime.Now;

            // Equality counts as passed, so a time of exactly now schedules 24 hours ahead instead
            // of a zero interval.
            if (dt.TimeOfDay >= ts)
            {
                // event has already occured; do 24 hours from now
                ts = ts.Add(TimeSpan.FromHours(24));
            }

            // E.g. a target of 06:00 at 22:00 becomes 30:00 minus 22:00, an 8 hour interval.
            SetTimeSpan(ts.Subtract(DateTime.Now.TimeOfDay));
        }

        /// <summary>
        /// Schedules the next firetime at 'midnight'.
        /// </summary>
        public void Set24HourStart()
        {
            // Midnight is 00:00, which has always passed, so this always schedules the next
            // midnight.
            SetTimeInDay(new TimeSpan(0));
        }

        /// <summary>
        /// Sets next firetime at the beginning of the next month.
        /// </summary>
        public void SetMonthStart()
        {
            DateTime now = DateTime.Now;
            int month = now.Month;
            int year = now.Year;
            if (month < 12)
            {
                month++;
            }
            else
            {
                month = 1;
                year++;
            }

            // December rolls over to January of the next year, e.g. 15 December gives midnight on
            // 1 January, in local time.
            DateTime firstMidnight = new DateTime(year, month, 1, 0, 0, 0);
            SetTimeSpan(firstMidnight.Subtract(now));
        }
    }
}
