/*
 * Turns state-change log rows into occupation intervals by comparing each row with the one before
 * it, so the list must be grouped by PC and ordered by time. An Occupied row followed by a
 * non-occupied row of the same PC closes an interval at the later row's time. An Occupied row that
 * ends its PC's run stays open until `to`. An empty list or a single row gives no intervals.
 */
using OccupationMonitorLib.DataObjects;
using OccupationMonitorLib.MiniLanmelio;
using System;
using System.Collections.Generic;

namespace OccupationMonitorLib.Processors
{
    class IntervalsPreProcessors
    {
        internal List<OccupationInterval> ProcessLogs(List<LogItem> logItems, DateTime to)
        {
            List<OccupationInterval> result = new List<OccupationInterval>();
            if (logItems.Count > 0)
            {
                for (int i = 1; i < logItems.Count; i++)
                {
                    if (logItems[i - 1].State == WorkstationStatusEnum.Occupied && logItems[i].State != WorkstationStatusEnum.Occupied
                        && logItems[i - 1].PcId == logItems[i].PcId)
                    {
                        result.Add(new OccupationInterval(logItems[i].RootId, logItems[i].PcId, logItems[i - 1].Time, logItems[i].Time));
                    }
                    else if (logItems[i - 1].State == WorkstationStatusEnum.Occupied && logItems[i - 1].PcId != logItems[i].PcId)
                    {
                        result.Add(new OccupationInterval(logItems[i - 1].RootId, logItems[i - 1].PcId, logItems[i - 1].Time, to));
                    }
                }
            }

            return result;
        }
    }
}
