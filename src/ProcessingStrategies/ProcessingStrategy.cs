/*
 * Base class for the bucket strategies: each one returns seconds per bucket and a MaxSeconds
 * divisor, and MaxLoginTime of 86400 seconds is the shared limit that an interval must stay below
 * to be counted.
 */
using OccupationMonitorLib.DataObjects;
using System.Collections.Generic;

namespace OccupationMonitorLib.ProcessingStrategies
{
    abstract class ProcessingStrategy
    {
        internal abstract int MaxSeconds { get; }
        internal int MaxLoginTime
        {
            get { return 86400; }
        }

        internal abstract int[] Process(List<OccupationInterval> intervals);

        /// <summary>
        /// Returns the span's total whole seconds; milliseconds are dropped.
        /// </summary>
        protected static int ToSeconds(System.TimeSpan toTransfer)
        {
            int result = 0;
            result += toTransfer.Seconds;
            result += toTransfer.Minutes * 60;
            result += toTransfer.Hours * 60 * 60;
            result += toTransfer.Days * 24 * 60 * 60;
            return result;
        }
    }
}
