/*
 * Records workstation states for a locality and reads them back for statistics through
 * LogItemsCatalog. LogState walks each study room's object tree and looks up each workstation's
 * status by its Data id. LogEntry stores a new row only when the state differs from the last
 * stored one, so the catalog holds state changes that IntervalsPreProcessors later pairs into
 * intervals. Rows are keyed by the locality id, the same id GetStatsImg passes to GetLogs.
 */
using OccupationMonitorLib.DataObjects;
using OccupationMonitorLib.DataAccess;
using OccupationMonitorLib.MiniLanmelio;
using System;
using System.Collections.Generic;

namespace OccupationMonitorLib.Processors
{
    class MapLocalityProcessor
    {
        LogItemsCatalog itemsCatalog;

        public MapLocalityProcessor()
        {
            this.itemsCatalog = new LogItemsCatalog();
        }

        internal void LogState(MapLocality locality, Dictionary<long, WorkstationStatus> statuses)
        {
            long rootId = locality.Id;
            foreach (MapStudyroom room in locality.Studyrooms)
            {
                // Null rooms, null root objects and, in LogChildren, null children are skipped.
                if (room != null)
                {
                    if (room.RootMapObject != null)
                    {
                        LogChildren(rootId, room.RootMapObject, statuses);
                    }
                }
            }
        }

        internal List<LogItem> GetLogs(long rootId, DateTime from, DateTime to)
        {
            return itemsCatalog.GetItems(rootId, from, to);
        }

        private void LogChildren(long rootId, MapObject mapObject, Dictionary<long, WorkstationStatus> statuses)
        {
            foreach (MapObject child in mapObject.Children)
            {
                if (child != null)
                {
                    if (child.ObjectType == MapObjectType.Workstation && child.Data != null)
                    {
                        WorkstationStatus pcStatus = new WorkstationStatus();
                        // A workstation missing from the status map is logged as NotSet, which
                        // also closes any open Occupied interval for that PC.
                        if (statuses.ContainsKey((long)child.Data))
                        {
                            statuses.TryGetValue((long)child.Data, out pcStatus);
                        }
                        else
                        {
                            pcStatus.StatusValue = WorkstationStatusEnum.NotSet;
                        }

                        LogEntry(rootId, (long)child.Data, pcStatus.StatusValue);
                    }
                    else if (child.ObjectType == MapObjectType.Studyroom)
                    {
                        LogChildren(rootId, child, statuses);
                    }
                }
            }
        }

        private void LogEntry(long rootId, long pcId, WorkstationStatusEnum status)
        {
            LogItem lastLog = itemsCatalog.GetLastLog(rootId, pcId);

            if (lastLog.State != status)
            {
                // The row is stamped with the current local time, which the preprocessor later
                // uses as an interval bound.
                lastLog = new LogItem(rootId, pcId, DateTime.Now, status);
                itemsCatalog.Create(lastLog);
            }
        }
    }
}
