using System;
using System.Collections.Generic;
using OccupationMonitorLib.MiniLanmelio;

namespace OccupationMonitorLib.TextOutput
{
    /// <summary>
    /// Writes a locality's workstations and their states as CSV text.
    /// </summary>
    class CsvGenerator
    {
        /// <summary>
        /// One line "id;state" per workstation with an id of every study room, nested ones
        /// included; a workstation missing from ws is NotSet.
        /// </summary>
        internal string GetCsvData(MapLocality ml, Dictionary<long, WorkstationStatus> ws)
        {
            List<string> lines = new List<string>();
            foreach (MapStudyroom room in ml.Studyrooms)
            {
                AddLines(ws, room.RootMapObject, lines);
            }
            return string.Join(Environment.NewLine, lines);
        }

        private void AddLines(Dictionary<long, WorkstationStatus> ws, MapObject room, List<string> lines)
        {
            foreach (MapObject child in room.Children)
            {
                if (child.ObjectType == MapObjectType.Workstation && child.Data != null)
                {
                    long id = (long)child.Data;
                    WorkstationStatusEnum state = ws.ContainsKey(id) ? ws[id].StatusValue : WorkstationStatusEnum.NotSet;
                    lines.Add(id + ";" + state);
                }
                else if (child.ObjectType == MapObjectType.Studyroom)
                {
                    AddLines(ws, child, lines);
                }
            }
        }
    }
}
