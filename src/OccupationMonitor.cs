/*
 * Runs a per-call WCF service that reports workstation occupation for map localities. It draws
 * occupancy bitmaps and CSV files from locality data, returns saved bitmaps as bytes, counts all
 * or only free workstations through MiniLanmelioClient, and builds statistics charts. Each call
 * gets a fresh instance, so the constructor sets up the logger, the image path registry, the
 * database connection settings and the output folders before every request. Statistics flow
 * through GetLastEndOfWeek, GetInfoForStats, IntervalsPreProcessors, IntervalsProcessor and
 * StatsDrawer. Failures are logged and turned into FaultException messages for the client.
 */
using OccupationMonitorInterface;
using OccupationMonitorLib.Drawers;
using OccupationMonitorLib.Enums;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.ServiceModel;
using OccupationMonitorLib.TextOutput;
using OccupationMonitorLib.DataAccess;
using OccupationMonitorLib.Processors;
using OccupationMonitorLib.ProcessingStrategies;
using OccupationMonitorLib.DrawingStrategies;
using OccupationMonitorLib.MiniLanmelio;

namespace OccupationMonitorLib
{
    /// <summary>
    /// PerCall creates a new service object for every operation call, so no instance field keeps
    /// state from one request to the next.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall)]
    public class OccupationMonitor : IOccupationMonitor
    {
        #region constructor
        /// <summary>
        /// Created in the constructor; its log name carries the current day, so requests on
        /// different days log under different names.
        /// </summary>
        private ErrorLogger logger;

        public OccupationMonitor()
        {
            logger = new ErrorLogger(Config.OccServiceErrorLogPath, "Querry Errors " + DateTime.Now.ToString("yyyy-MM-dd"), Config.EventLogSource);
            ImgsPaths.Initialize(Config.OccImagesPath);
            ConnectionSingleton.Instance.ConnectionString = Config.OracleConnString;
            ConnectionSingleton.Instance.ProviderName = Config.OracleProviderName;

            // Creates the images, logger error, service error and CSV output folders if they are
            // absent. File paths below are built by plain concatenation with the id, so these
            // folder values need a trailing separator for files to land inside them.
            CreateDirectories(Config.OccImagesPath, Config.LoggerErrorLogPath, Config.OccServiceErrorLogPath, Config.OccXmlPath);
        }

        #endregion

        #region interface methods

        /// <summary>
        /// Reads the bitmap that GenerateImage last saved for the locality id and returns it as BMP
        /// bytes.
        /// </summary>
        public byte[] GetImagesFromFile(long roomId)
        {
            try
            {
                // The object ImgsPaths returns for the file path serves as the lock. GenerateImage
                // builds the same string with "{0}{1}.bmp", so reading and saving the same file
                // take one lock object, provided ImgsPaths returns one object per path.
                lock (ImgsPaths.GetPath(Config.OccImagesPath + roomId + ".bmp"))
                {
                    // The bytes are copied out by ConvertToByte before the Image is disposed,
                    // which releases the file handle that Image.FromFile holds.
                    using (Image image = Image.FromFile(Config.OccImagesPath + roomId + ".bmp"))
                    {
                        return ConvertToByte(image);
                    }
                }
            }
            catch (FileNotFoundException ex)
            {
                // A missing file and, in the next catch, an ArgumentException both map to the same
                // message naming the id; any other failure gets a generic fault. The specific
                // catches must stay above the general one.
                logger.LogException(ex);
                throw new FaultException("File not found probably due to invalid input parameter. Check, whether the room with given id exists: " + roomId);
            }
            catch (ArgumentException ex)
            {
                logger.LogException(ex);
                throw new FaultException("File not found probably due to invalid input parameter. Check, whether the room with given id exists: " + roomId);
            }
            catch (Exception ex)
            {
                logger.LogException(ex);
                throw new FaultException("Service unable to get file.");
            }
        }

        /// <summary>
        /// Draws the locality with the given statuses and overwrites {id}.bmp while holding the
        /// same per-path lock as GetImagesFromFile.
        /// </summary>
        public void GenerateImage(MapLocality ml, Dictionary<long, WorkstationStatus> ws)
        {
            OccupationDrawer drawer = new OccupationDrawer(Config.PcBorderLength, Config.PcLength, Config.OccPenSize, Config.OccLegendHeight);
            lock (ImgsPaths.GetPath(string.Format("{0}{1}.bmp", Config.OccImagesPath, ml.Id)))
            {
                using (Image img = drawer.DrawOccupation(ml, ws))
                {
                    img.Save(string.Format("{0}{1}.bmp", Config.OccImagesPath, ml.Id));
                    Console.WriteLine("Locality saved: {0}", ml.Id);
                }
            }
        }

        /// <summary>
        /// Writes the CSV text as {id}.csv in the CSV folder, replacing any earlier file;
        /// WriteAllLines adds a line terminator after the single string.
        /// </summary>
        public void GenerateCsv(MapLocality ml, Dictionary<long, WorkstationStatus> ws)
        {
            CsvGenerator gen = new CsvGenerator();
            string data = gen.GetCsvData(ml, ws);
            string path = string.Format("{0}{1}.csv", Config.OccXmlPath, ml.Id);
            File.WriteAllLines(path, new string[] {data});
        }

        /// <summary>
        /// Returns a BMP chart of occupation percentages for the locality over the period ending
        /// last Sunday at 23:59:59, with buckets chosen by format.
        /// </summary>
        public byte[] GetStatsImg(long roomId, StatFormat format)
        {
            try
            {
                IntervalsPreProcessors intPre = new IntervalsPreProcessors();
                DateTime to = GetLastEndOfWeek();
                List<DataObjects.LogItem> logItems;
                IntervalsProcessor processor;
                StatsDrawer drawer;
                DateTime from;
                // Fills in the log rows, the strategy-backed processor, the axis drawer and the
                // start date. An unknown format throws ArgumentException here, and the catch below
                // turns it into the generic fault.
                GetInfoForStats(roomId, format, to, out logItems, out processor, out drawer, out from);
                List<DataObjects.OccupationInterval> intervals = intPre.ProcessLogs(logItems, to);
                // GetPcsCount makes its own service call; its FaultException for an unknown room
                // passes through the catch unchanged.
                float[] percents = processor.ProcessToPercents(GetPcsCount(roomId), intervals);

                using (Image img = drawer.DrawStatistics(percents, Config.StatsImgWidth, Config.StatsImgHeight, from, to))
                {
                    return ConvertToByte(img);
                }
            }
            catch (Exception ex)
            {
                logger.LogException(ex);
                // Only an exception whose exact type is FaultException is rethrown as is. Anything
                // else, derived fault types included, is replaced by a generic fault after
                // logging.
                if (ex.GetType() == typeof(FaultException))
                {
                    throw ex;
                }
                throw new FaultException("Error occured while processing statistics.");
            }
        }

        /// <summary>
        /// Counts workstations currently marked Free across all study rooms of the locality.
        /// </summary>
        public int GetFreePcsCount(long roomId)
        {
            MapLocality ml;
            Dictionary<long, WorkstationStatus> ws;
            try
            {
                // Both calls share one client, which is disposed at the end of the using block;
                // any client failure becomes a generic fault.
                using (MiniLanmelioClient client = new MiniLanmelioClient())
                {
                    ml = client.GetMaplocality(roomId);
                    ws = client.GetMapLocalityWorkstationStatuses(roomId);
                }

            }
            catch (Exception ex)
            {
                logger.LogException(ex);
                throw new FaultException("Error occured while processing the request.");
            }


            // A null locality means the id was not found, and it is reported as a fault naming the
            // id.
            if (ml != null)
            {
                int result = 0;
                for (int i = 0; i < ml.Studyrooms.Length; i++)
                {
                    MapObject root = ml.Studyrooms[i].RootMapObject;
                    // Each study room's root object is searched recursively, so workstations in
                    // nested rooms count too.
                    result += CountFreeComputersInMapObject(ws, root);
                }

                return result;
            }
            throw new FaultException("Studyroom not found probably due to invalid input parameter. Check, whether the room with given id exists: " + roomId);
        }

        /// <summary>
        /// Counts every workstation in the locality whatever its status; GetStatsImg uses this
        /// count as the number of PCs when it turns seconds into percentages.
        /// </summary>
        public int GetPcsCount(long roomId)
        {
            MapLocality ml;
            try
            {
                using (MiniLanmelioClient client = new MiniLanmelioClient())
                {
                    ml = client.GetMaplocality(roomId);
                }
            }
            catch (Exception ex)
            {
                logger.LogException(ex);
                throw new FaultException("Error occured while processing the request.");
            }

            if (ml != null)
            {
                int pcsCount = 0;
                foreach (MapStudyroom room in ml.Studyrooms)
                {
                    pcsCount += GetChildrenCount(room.RootMapObject);
                }
                return pcsCount;
            }

            throw new FaultException("Studyroom not found probably due to invalid input parameter. Check, whether the room with given id exists: " + roomId);
        }

        /// <summary>
        /// Maps each available locality id to its name.
        /// </summary>
        public Dictionary<long, string> GetAvailableLocalities()
        {
            try
            {
                Dictionary<long, string> result = new Dictionary<long, string>();
                using (MiniLanmelioClient client = new MiniLanmelioClient())
                {
                    long[] localities = client.GetAvailableMapLocalities();
                    foreach (long id in localities)
                    {
                        try
                        {
                            // Dictionary.Add throws ArgumentException on a repeated id, so a
                            // duplicate is logged and skipped and the first name is kept. Other
                            // errors here abort the whole call with a generic fault.
                            result.Add(id, client.GetMaplocality(id).Name);
                        }
                        catch (ArgumentException ex)
                        {
                            logger.LogException(ex);
                        }
                    }

                    return result;
                }
            }
            catch (Exception ex)
            {
                logger.LogException(ex);
                throw new FaultException("Error occured while processing the request.");
            }
        }

        /// <summary>
        /// Records the state changes of all workstations through MapLocalityProcessor; these log
        /// rows are what GetStatsImg reads.
        /// </summary>
        public void LogState(MapLocality ml, Dictionary<long, WorkstationStatus> ws)
        {
            MapLocalityProcessor processor = new MapLocalityProcessor();
            processor.LogState(ml, ws);
        }

        #endregion

        #region private methods

        /// <summary>
        /// A workstation child counts only when its Data id is in ws with status Free, so null Data
        /// or a missing status entry leaves it out. A study room child is searched recursively.
        /// </summary>
        private int CountFreeComputersInMapObject(Dictionary<long, WorkstationStatus> ws, MapObject room)
        {
            int computersFree = 0;
            for (int j = 0; j < room.Children.Length; j++)
            {
                if (room.Children[j].ObjectType == MapObjectType.Workstation)
                {
                    if (room.Children[j].Data != null && ws.ContainsKey((long)room.Children[j].Data) && ws[(long)room.Children[j].Data].StatusValue == WorkstationStatusEnum.Free)
                    {
                        computersFree++;
                    }
                }
                else if (room.Children[j].ObjectType == MapObjectType.Studyroom)
                {
                    computersFree += CountFreeComputersInMapObject(ws, room.Children[j]);
                }
            }
            return computersFree;
        }



        /// <summary>
        /// Uses the same recursion as CountFreeComputersInMapObject but counts every workstation;
        /// other object types are ignored.
        /// </summary>
        private int GetChildrenCount(MapObject mo)
        {
            int result = 0;
            foreach (var child in mo.Children)
            {
                if (child.ObjectType == MapObjectType.Workstation)
                {
                    result++;
                }
                else if (child.ObjectType == MapObjectType.Studyroom)
                {
                    result += GetChildrenCount(child);
                }
            }
            return result;
        }

        /// <summary>
        /// HoursDay and WeekDays cover one month back from lastSunday, and Months covers one year
        /// back. The start value returned is the same bound passed to GetLogs and later drawn on
        /// the chart axis.
        /// </summary>
        private void GetInfoForStats(long roomId, StatFormat format, DateTime lastSunday, out List<DataObjects.LogItem> logItems,
            out IntervalsProcessor proc, out StatsDrawer drawerStat, out DateTime start)
        {
            MapLocalityProcessor logsGetter = new MapLocalityProcessor();

            if (format == StatFormat.HoursDay)
            {
                start = GetMonthAgo(lastSunday);
                logItems = logsGetter.GetLogs(roomId, GetMonthAgo(lastSunday), lastSunday);
                proc = new IntervalsProcessor(new ProcessToHours());
                drawerStat = new StatsDrawer(new DrawXAxisHours(), Config.StatsImgPadding, Config.StatsAxisPartLength, Config.StatsPartSizeCoefficient, Config.StatsPenSize);
            }
            else if (format == StatFormat.WeekDays)
            {
                start = GetMonthAgo(lastSunday);
                logItems = logsGetter.GetLogs(roomId, GetMonthAgo(lastSunday), lastSunday);
                proc = new IntervalsProcessor(new ProcessToWeek());
                drawerStat = new StatsDrawer(new DrawXAxisWeek(), Config.StatsImgPadding, Config.StatsAxisPartLength, Config.StatsPartSizeCoefficient, Config.StatsPenSize);
            }
            else if (format == StatFormat.Months)
            {
                // One year back on the same calendar day; 29 February becomes 28 February.
                start = lastSunday.AddYears(-1);
                logItems = logsGetter.GetLogs(roomId, lastSunday.AddYears(-1), lastSunday);
                proc = new IntervalsProcessor(new ProcessToMonths());
                drawerStat = new StatsDrawer(new DrawXAxisMonths(), Config.StatsImgPadding, Config.StatsAxisPartLength, Config.StatsPartSizeCoefficient, Config.StatsPenSize);
            }
            else
            {
                throw new ArgumentException("invalid argument value: " + format);
            }
        }


        /// <summary>
        /// countBack starts at 1, so today is never chosen: a Wednesday steps back 3 days and a
        /// Sunday a full 7. The result is that Sunday at 23:59:59 in local time.
        /// </summary>
        private static DateTime GetLastEndOfWeek()
        {
            DateTime now = DateTime.Now;

            int countBack = 1;
            while (now.AddDays(-countBack).DayOfWeek != DayOfWeek.Sunday)
            {
                countBack++;
            }

            DateTime lastSunday = now.AddDays(-countBack);
            return new DateTime(lastSunday.Year, lastSunday.Month, lastSunday.Day, 23, 59, 59);
        }

        /// <summary>
        /// Steps back one calendar month and keeps the time of day, clamping the day to the
        /// previous month's length: 31 March gives the last day of February, and 15 March gives 15
        /// February.
        /// </summary>
        private DateTime GetMonthAgo(DateTime date)
        {
            if (date.Month == 1)
            {
                // December has 31 days, so the day coming from January never needs clamping.
                return new DateTime(date.Year - 1, 12, date.Day, date.Hour, date.Minute, date.Second);
            }
            else
            {
                if (date.Day > DateTime.DaysInMonth(date.Year, date.Month - 1))
                {
                    return new DateTime(date.Year, date.Month - 1, DateTime.DaysInMonth(date.Year, date.Month - 1), date.Hour, date.Minute, date.Second);
                }
                else
                {
                    return new DateTime(date.Year, date.Month - 1, date.Day, date.Hour, date.Minute, date.Second);
                }
            }
        }

        /// <summary>
        /// Encodes the image as BMP into memory and returns the bytes, whatever format the image
        /// had before.
        /// </summary>
        private byte[] ConvertToByte(Image img)
        {
            byte[] bytesArr;
            using (MemoryStream stream = new MemoryStream())
            {
                img.Save(stream, ImageFormat.Bmp);
                bytesArr = stream.ToArray();
            }
            return bytesArr;
        }

        /// <summary>
        /// Fetches the locality and its statuses with one client; unlike the public methods, it
        /// lets client exceptions propagate.
        /// </summary>
        private void GetDataFromLanmelio(long roomId, out MapLocality ml, out Dictionary<long, WorkstationStatus> ws)
        {
            using (MiniLanmelioClient client = new MiniLanmelioClient())
            {
                ml = client.GetMaplocality(roomId);
                ws = client.GetMapLocalityWorkstationStatuses(roomId);
            }
        }

        /// <summary>
        /// Creates only the missing directories; Directory.CreateDirectory also creates any missing
        /// parent folders.
        /// </summary>
        private void CreateDirectories(params string[] paths)
        {
            foreach (string path in paths)
            {
                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }
            }
        }

        #endregion
    }
}
