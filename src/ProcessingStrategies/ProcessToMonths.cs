/*
 * Sums occupation seconds per calendar month into 12 slots, January at index 0, counting only
 * intervals shorter than a day. An interval that crosses into the next month is split at midnight.
 * Such an interval lasts under a day, so its logout falls on the 1st and midnight of the logout
 * day is the start of the month. Intervals spanning any other pair of months add nothing.
 */
using OccupationMonitorLib.DataObjects;
using System;
using System.Collections.Generic;

namespace OccupationMonitorLib.ProcessingStrategies
{
    class ProcessToMonths : ProcessingStrategy
    {
        internal override int MaxSeconds
        {
            // 24 × 3600 × 31 = 2678400, the divisor for one month's slot.
            get { return 24 * 60 * 60 * 31; }
        }

        internal override int[] Process(List<OccupationInterval> intervals)
        {
            int[] result = new int[12];

            foreach (OccupationInterval interval in intervals)
            {
                if (ToSeconds(interval.Logout - interval.Login) < MaxLoginTime)
                {
                    if (interval.Login.Month == interval.Logout.Month)
                    {
                        result[interval.Login.Month - 1] += ToSeconds(interval.Logout - interval.Login);
                    }
                    else if(interval.Login.Month % 12 + 1 == interval.Logout.Month)
                    {
                        DateTime monthStart = new DateTime(interval.Logout.Year, interval.Logout.Month, interval.Logout.Day, 0, 0, 0);

                        result[interval.Login.Month - 1] += ToSeconds(monthStart - interval.Login);
                        result[interval.Logout.Month - 1] += ToSeconds(interval.Logout - monthStart);
                    }
                }
            }

            return result;
        }
    }
}
