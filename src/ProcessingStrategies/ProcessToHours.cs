/*
 * Splits each occupation interval shorter than one day into seconds per clock hour, giving 24
 * totals indexed 0 to 23. An interval inside one hour adds entirely to that hour. Otherwise the
 * part up to the next full hour goes to the login hour, the part after the last full hour goes to
 * the logout hour, and each whole hour between them gets 3600.
 */
using OccupationMonitorLib.DataObjects;
using System;
using System.Collections.Generic;

namespace OccupationMonitorLib.ProcessingStrategies
{
    class ProcessToHours : ProcessingStrategy
    {
        /// <summary>
        /// 60 × 60 × 31 = 111600, the divisor for one hourly slot that IntervalsProcessor
        /// multiplies by the PC count.
        /// </summary>
        internal override int MaxSeconds { 
            get { return 60 * 60 * 31;} }

        internal override int[] Process(List<OccupationInterval> intervals)
        {
            int[] result = new int[24];

            foreach (OccupationInterval interval in intervals)
            {
                if (ToSeconds(interval.Logout - interval.Login) < MaxLoginTime)
                {
                    // The day check is needed because a logout in the same hour on the next day
                    // must not be added as one short span.
                    if ((interval.Login.Hour == interval.Logout.Hour)&&(interval.Login.Day == interval.Logout.Day))
                    {
                        result[interval.Login.Hour] += ToSeconds(interval.Logout - interval.Login);
                        continue;
                    }

                    TimeSpan timeDiff = interval.Logout - interval.Login;
                    // Example: login at 10:20 and logout at 13:10 give 40 minutes to hour 10 and
                    // 10 minutes to hour 13, leaving 2 hours for the loop to add to hours 11 and
                    // 12.
                    TimeSpan diffFirstHour = GetDateToSubtract(interval) - interval.Login;
                    TimeSpan diffLastHour = interval.Logout - new DateTime(interval.Logout.Year, interval.Logout.Month, interval.Logout.Day, interval.Logout.Hour, 0, 0);
                    TimeSpan removed = (diffFirstHour + diffLastHour);
                    timeDiff -= removed;

                    result[interval.Login.Hour] += ToSeconds(diffFirstHour);
                    result[interval.Logout.Hour] += ToSeconds(diffLastHour);

                    // When login and logout fall in adjacent hours, the two partial parts already
                    // cover the interval, so the loop is skipped; the same hour on the next day
                    // still has the hours between to add.
                    if ((interval.Logout.Hour - interval.Login.Hour + 24) % 24 <= 1)
                    {
                        if ((interval.Logout.Hour - interval.Login.Hour + 24) % 24 != 0)
                            continue;
                        if (interval.Login.AddDays(1).Day != interval.Logout.Day)
                            continue;
                    }

                    // timeDiff now holds only whole hours, and because the interval is under a
                    // day, Hours is their full count. The modulo wraps past midnight: 22:30 to
                    // 01:15 fills hours 23 and 0.
                    for (int i = 0; i < timeDiff.Hours; i++)
                    {
                        result[(interval.Login.Hour + 1 + i) % 24] += 3600;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Returns the start of the hour after login, rolling over to the next day, month or year:
        /// 23:40 on 31 December gives 00:00 on 1 January of the next year.
        /// </summary>
        private DateTime GetDateToSubtract(OccupationInterval interval)
        {
            if (interval.Login.Day == DateTime.DaysInMonth(interval.Login.Year, interval.Login.Month) && interval.Login.Hour == 23)
            {
                if (interval.Login.Month == 12) return new DateTime(interval.Login.Year+1, 1, 1, 0, 0, 0);
                return new DateTime(interval.Login.Year, interval.Login.Month + 1, 1, 0, 0, 0);
            }
            if (interval.Login.Hour != 23) return new DateTime(interval.Login.Year, interval.Login.Month, interval.Login.Day, (interval.Login.Hour + 1) % 24, 0, 0);
            return new DateTime(interval.Login.Year, interval.Login.Month, interval.Login.Day+1, 0, 0, 0);
        }
    }
}
