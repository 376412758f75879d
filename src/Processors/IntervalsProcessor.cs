/*
 * Wraps one ProcessingStrategy and turns its seconds per bucket into occupation percentages.
 */
using OccupationMonitorLib.DataObjects;
using OccupationMonitorLib.ProcessingStrategies;
using System.Collections.Generic;

namespace OccupationMonitorLib.Processors
{
    class IntervalsProcessor
    {
        private ProcessingStrategy procStrategy;

        public IntervalsProcessor(ProcessingStrategy strat)
        {
            procStrategy = strat;
        }

        internal int[] ProcessIntervals(List<OccupationInterval> intervals)
        {
            return procStrategy.Process(intervals);
        }

        internal float[] ProcessToPercents(int pcsCount, List<OccupationInterval> intervals)
        {
            int[] procResult = procStrategy.Process(intervals);
            float[] result = new float[procResult.Length];
            int maxResults = procStrategy.MaxSeconds;

            for (int i = 0; i < result.Length; i++)
            {
                // Percent = seconds × 100 / (MaxSeconds × PC count); for hours with 2 PCs and
                // 55800 seconds, that is 25. The division is in floating point, so a PC count of
                // zero gives infinity or NaN rather than an exception.
                result[i] = (float)(procResult[i]) * 100 / (maxResults * pcsCount);
            }

            return result;
        }
    }
}
