using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Drawing;
using System.IO;
using System.Linq;
using System.ServiceModel;
using OccupationMonitorLib.DataAccess;
using OccupationMonitorLib.DataObjects;
using OccupationMonitorLib.Enums;
using OccupationMonitorLib.MiniLanmelio;
using OccupationMonitorLib.Processors;
using Xunit;

namespace OccupationMonitorLib.Tests
{
    [Collection("StandIn")]
    public class LogTests
    {
        private OccupationMonitor monitor = new OccupationMonitor();

        [Fact]
        public void LogState_StoresEachChangeOnce()
        {
            DeleteLogs(1);
            MapLocality ml;
            Dictionary<long, WorkstationStatus> ws;
            OccupationMonitorTests.Fetch(1, out ml, out ws);
            // The id-less workstation never reaches the log, and neither does 104, whose state is
            // NotSet.
            OccupationMonitorTests.AddPcWithoutId(ml);
            // The window opens a minute back so that rows stamped during this test fall inside it.
            DateTime start = DateTime.Now.AddMinutes(-1);

            monitor.LogState(ml, ws);
            ws[105].StatusValue = WorkstationStatusEnum.Occupied;
            // Only 105 changed, so the second call adds one row; the unchanged states must not be
            // stored twice.
            monitor.LogState(ml, ws);

            List<LogItem> logs = new MapLocalityProcessor().GetLogs(1, start, DateTime.Now.AddMinutes(1));
            Assert.Equal(
                new[] { "101 Free", "102 Occupied", "103 Off", "105 Free", "105 Occupied", "106 Occupied" },
                logs.Select(l => l.PcId + " " + l.State));
        }

        /// <summary>
        /// Both PCs of locality 2 occupied from 10:00 to 11:00, Monday to Saturday, in the three
        /// whole weeks before the last Sunday.
        /// </summary>
        private static List<DateTime> OccupiedDays()
        {
            // This starts from yesterday, so on a Sunday the previous Sunday is taken and the last
            // week is whole.
            DateTime lastSunday = DateTime.Today.AddDays(-1);
            while (lastSunday.DayOfWeek != DayOfWeek.Sunday)
            {
                lastSunday = lastSunday.AddDays(-1);
            }
            // Days 1 to 20 back, less the Sundays at 7 and 14, leave 18 days: Monday to Saturday
            // of three weeks.
            return Enumerable.Range(1, 20).Select(d => lastSunday.AddDays(-d)).Where(d => d.DayOfWeek != DayOfWeek.Sunday).ToList();
        }

        public static IEnumerable<object[]> StatsCases()
        {
            // Month bars index from 0; the month holding most of the days shows a bar, and the
            // month six away shows none.
            int month = OccupiedDays().GroupBy(d => d.Month).OrderByDescending(g => g.Count()).First().Key - 1;
            yield return new object[] { StatFormat.HoursDay, 24, 10, 3 };
            // Monday is bar 0 and Sunday, never occupied here, is bar 6.
            yield return new object[] { StatFormat.WeekDays, 7, 0, 6 };
            yield return new object[] { StatFormat.Months, 12, month, (month + 6) % 12 };
        }

        [Theory]
        [MemberData(nameof(StatsCases))]
        public void GetStatsImg_DrawsTheBarsWhereTheLogsPutThem(StatFormat format, int bars, int drawn, int empty)
        {
            DeleteLogs(2);
            LogItemsCatalog catalog = new LogItemsCatalog();
            foreach (DateTime day in OccupiedDays())
            {
                foreach (long pc in new long[] { 201, 202 })
                {
                    catalog.Create(new LogItem(2, pc, day.AddHours(10), WorkstationStatusEnum.Occupied));
                    catalog.Create(new LogItem(2, pc, day.AddHours(11), WorkstationStatusEnum.Free));
                }
            }

            // The image size is fixed by config whatever the format.
            using (Bitmap image = new Bitmap(new MemoryStream(monitor.GetStatsImg(2, format))))
            {
                Assert.Equal(Config.StatsImgWidth, image.Width);
                Assert.Equal(Config.StatsImgHeight, image.Height);
                Assert.True(BarDrawn(image, bars, drawn));
                Assert.False(BarDrawn(image, bars, empty));
            }
        }

        [Fact]
        public void GetStatsImg_UnknownRoom_Faults()
        {
            Assert.Throws<FaultException>(() => monitor.GetStatsImg(999, StatFormat.HoursDay));
        }

        /// <summary>
        /// Whether the bar's column holds any of its green fill.
        /// </summary>
        private static bool BarDrawn(Bitmap image, int bars, int index)
        {
            int padding = Config.StatsImgPadding;
            // This is the centre of slot index among bars equal slots inside the padding; e.g.
            // width 600, padding 20, 24 bars: bar 10 gives 20 + 10.5 * 560 / 24 = 265.
            int x = (int)(padding + (index + 0.5f) * (image.Width - 2 * padding) / bars);
            for (int y = padding; y < image.Height - padding; y++)
            {
                if (image.GetPixel(x, y).ToArgb() == Color.Green.ToArgb())
                {
                    return true;
                }
            }
            return false;
        }

        private static void DeleteLogs(long rootId)
        {
            using (DbConnection connection = ConnectionSingleton.Instance.Connection)
            using (DbCommand command = connection.CreateCommand())
            {
                // Only this root's rows are removed, so each test starts from its own logs.
                command.CommandText = "DELETE FROM LOG_ITEMS WHERE ROOT_ID = :rootId";
                DbParameter parameter = command.CreateParameter();
                parameter.ParameterName = "rootId";
                parameter.Value = rootId;
                command.Parameters.Add(parameter);
                command.ExecuteNonQuery();
            }
        }
    }
}
