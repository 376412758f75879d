/*
 * Sums occupation seconds per weekday, counting only intervals shorter than a day. An interval
 * that crosses midnight is split between its two days at midnight of the logout day.
 */
using OccupationMonitorLib.DataObjects;
using System;
using System.Collections.Generic;

namespace OccupationMonitorLib.ProcessingStrategies
{
    class ProcessToWeek : ProcessingStrategy
    {
        internal override int MaxSeconds
        {
            // 24 × 3600 × 9 / 2 = 388800, the divisor for one day's slot when computing
            // percentages.
            get { return 24 * 60 * 60 * 9 / 2; }
        }

        internal override int[] Process(List<OccupationInterval> intervals)
        {
            int[] result = new int[7];

            foreach (OccupationInterval interval in intervals)
            {
                if (ToSeconds(interval.Logout - interval.Login) < MaxLoginTime)
                {
                    if (interval.Login.DayOfWeek == interval.Logout.DayOfWeek)
                    {
                        result[(int)(interval.Login.DayOfWeek)] += ToSeconds(interval.Logout - interval.Login);
                    }
                    else if ((((int)(interval.Login.DayOfWeek)+1) % 7)== ((int)interval.Logout.DayOfWeek))
                    {
                        DateTime dayStart = new DateTime(interval.Logout.Year, interval.Logout.Month, interval.Logout.Day, 0, 0, 0);

                        result[(int)(interval.Login.DayOfWeek)] += ToSeconds(dayStart - interval.Login);
                        result[(int)(interval.Logout.DayOfWeek)] += ToSeconds(interval.Logout - dayStart);
                    }
                }
            }

            // Slots are filled by DayOfWeek, where Sunday is 0. Shifting left and moving Sunday to
            // the end puts Monday at index 0 and Sunday at index 6.
            int zeroDayValue = result[0];
            for (int i = 0; i < 6; i++)
            {
                result[i] = result[i + 1];
            }
            result[6] = zeroDayValue;

            return result;
        }
    }
}
