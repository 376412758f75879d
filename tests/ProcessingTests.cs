/*
 * Checks the path from logged states to statistics: IntervalsPreProcessors pairs log items into
 * intervals, each strategy spreads an interval's seconds over hour, weekday or month bins, and
 * IntervalsProcessor turns bins into percents.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using OccupationMonitorLib.DataObjects;
using OccupationMonitorLib.MiniLanmelio;
using OccupationMonitorLib.ProcessingStrategies;
using OccupationMonitorLib.Processors;
using Xunit;

namespace OccupationMonitorLib.Tests
{
    public class ProcessingTests
    {
        /// <summary>
        /// Builds the one-interval list the strategies take; both leading arguments are 1 in every
        /// strategy test.
        /// </summary>
        private static List<OccupationInterval> Interval(DateTime login, DateTime logout)
        {
            return new List<OccupationInterval> { new OccupationInterval(1, 1, login, logout) };
        }

        [Fact]
        public void ProcessLogs_ClosesOccupiedAtNextStateOrAtTo()
        {
            DateTime day = new DateTime(2026, 3, 4);
            DateTime to = day.AddDays(1);
            List<LogItem> items = new List<LogItem>
            {
                new LogItem(1, 1, day.AddHours(10), WorkstationStatusEnum.Occupied),
                new LogItem(1, 1, day.AddHours(11), WorkstationStatusEnum.Free),
                new LogItem(1, 2, day.AddHours(12), WorkstationStatusEnum.Occupied),
                new LogItem(1, 3, day.AddHours(13), WorkstationStatusEnum.Free),
                new LogItem(1, 3, day.AddHours(14), WorkstationStatusEnum.Occupied)
            };

            // For second argument 1, Occupied at 10 closes at Free at 11; for 2, Occupied at 12
            // has no later item, so it closes at to, the next midnight.
            List<OccupationInterval> intervals = new IntervalsPreProcessors().ProcessLogs(items, to);

            Assert.Equal(new List<OccupationInterval>
            {
                new OccupationInterval(1, 1, day.AddHours(10), day.AddHours(11)),
                new OccupationInterval(1, 2, day.AddHours(12), to)
            }, intervals);
        }

        [Fact]
        public void ProcessToHours_SplitsAtTheHour()
        {
            DateTime day = new DateTime(2026, 3, 4);

            // From 10:40 to 13:15, hour 10 gets 20 minutes (1200 s), hours 11 and 12 a full 3600 s
            // each, hour 13 gets 900 s: 9300 s in all.
            int[] result = new ProcessToHours().Process(Interval(day.AddMinutes(10 * 60 + 40), day.AddMinutes(13 * 60 + 15)));

            Assert.Equal(1200, result[10]);
            Assert.Equal(3600, result[11]);
            Assert.Equal(3600, result[12]);
            Assert.Equal(900, result[13]);
            Assert.Equal(9300, result.Sum());
        }

        [Fact]
        public void ProcessToHours_WithinOneHour_GoesToThatHour()
        {
            DateTime day = new DateTime(2026, 3, 4);

            // 10:10 to 10:40 never crosses an hour, so all 1800 s land in bin 10.
            int[] result = new ProcessToHours().Process(Interval(day.AddMinutes(10 * 60 + 10), day.AddMinutes(10 * 60 + 40)));

            Assert.Equal(1800, result[10]);
            Assert.Equal(1800, result.Sum());
        }

        [Fact]
        public void ProcessToHours_SameHourNextDay_CountsEveryHourBetween()
        {
            DateTime login = new DateTime(2026, 3, 23, 10, 30, 0);

            // 10:30 to 10:15 next day is 23 h 45 min, under a day, so it is kept; bin 10 gets 1800
            // s on the first day plus 900 s on the second.
            int[] result = new ProcessToHours().Process(Interval(login, login.AddHours(23).AddMinutes(45)));

            Assert.Equal(1800 + 900, result[10]);
            Assert.Equal(3600, result[11]);
            Assert.Equal(3600, result[9]);
            Assert.Equal(23 * 3600 + 2700, result.Sum());
        }

        [Fact]
        public void ProcessToHours_AcrossMonthEnd_SplitsAtMidnight()
        {
            DateTime login = new DateTime(2026, 3, 31, 23, 30, 0);

            // Bins are hours of the day, so the date change counts only as a split at midnight.
            int[] result = new ProcessToHours().Process(Interval(login, login.AddHours(2)));

            Assert.Equal(1800, result[23]);
            Assert.Equal(3600, result[0]);
            Assert.Equal(1800, result[1]);
        }

        [Fact]
        public void ProcessToWeek_SplitsAtMidnightWithMondayFirst()
        {
            // 8 March 2026 is a Sunday; 23:00 to 01:00 puts 3600 s in the last bin and 3600 s in
            // bin 0, Monday.
            DateTime sunday = new DateTime(2026, 3, 8, 23, 0, 0);

            int[] result = new ProcessToWeek().Process(Interval(sunday, sunday.AddHours(2)));

            Assert.Equal(new[] { 3600, 0, 0, 0, 0, 0, 3600 }, result);
        }

        [Fact]
        public void ProcessToMonths_SplitsAtTheMonth()
        {
            DateTime login = new DateTime(2026, 12, 31, 23, 0, 0);

            // The hours either side of New Year go to bin 11, December, and bin 0, January.
            int[] result = new ProcessToMonths().Process(Interval(login, login.AddHours(2)));

            Assert.Equal(3600, result[11]);
            Assert.Equal(3600, result[0]);
            Assert.Equal(7200, result.Sum());
        }

        [Fact]
        public void Strategies_DropIntervalsOfADayOrMore()
        {
            DateTime login = new DateTime(2026, 3, 4, 10, 0, 0);
            List<OccupationInterval> day = Interval(login, login.AddDays(1));

            // An interval exactly one day long adds nothing in any strategy.
            Assert.Equal(0, new ProcessToHours().Process(day).Sum());
            Assert.Equal(0, new ProcessToWeek().Process(day).Sum());
            Assert.Equal(0, new ProcessToMonths().Process(day).Sum());
        }

        [Fact]
        public void ProcessToPercents_DividesByMaxSecondsOfEveryPc()
        {
            DateTime login = new DateTime(2026, 3, 4, 10, 0, 0);
            IntervalsProcessor processor = new IntervalsProcessor(new ProcessToHours());

            float[] result = processor.ProcessToPercents(2, Interval(login, login.AddHours(1)));

            // One hour in bin 10 with 2 pcs: 3600 s over 31 days of 3600 s times 2 is about 1.613
            // percent, checked to 3 decimals.
            Assert.Equal(100f * 3600 / (31 * 3600 * 2), result[10], 3);
        }
    }
}
