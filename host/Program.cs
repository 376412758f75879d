using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading;
using System.Threading.Tasks;
using OccupationMonitorInterface;
using OccupationMonitorLib;
using OccupationMonitorLib.DataAccess;
using OccupationMonitorLib.MiniLanmelio;

namespace OccupationMonitorHost
{
    /// <summary>
    /// Serves OccupationMonitor and, at once and then every TimerIntervalsMiliSecs, draws and logs
    /// every locality, until Enter is pressed.
    /// </summary>
    public class Program
    {
        public static void Main()
        {
            ErrorLogger logger = new ErrorLogger(Config.LoggerErrorLogPath, "Logger Errors", Config.EventLogSource);
            using (ServiceHost host = new ServiceHost(typeof(OccupationMonitor), new Uri(Config.ServiceHostAddress)))
            {
                // Added in code, as Mono refuses a service element in config.
                host.AddServiceEndpoint(typeof(IOccupationMonitor), new BasicHttpBinding(), "");
                host.Open();
                using (Timer timer = new Timer(state => RunTimedRound(logger), null, 0, Config.TimerIntervalsMiliSecs))
                {
                    Console.WriteLine("OccupationMonitor at {0}. Press Enter to stop.", Config.ServiceHostAddress);
                    // Without a console to read from, it serves until it is stopped.
                    if (Console.ReadLine() == null)
                    {
                        Thread.Sleep(Timeout.Infinite);
                    }
                }
            }
        }

        /// <summary>
        /// Logs an error of the round, or a round that outlasts LocalitiesProcessingTimeoutSecs;
        /// the next round goes on either way.
        /// </summary>
        private static void RunTimedRound(ErrorLogger logger)
        {
            try
            {
                if (!Task.Run(() => RunRound()).Wait(TimeSpan.FromSeconds(Config.LocalitiesProcessingTimeoutSecs)))
                {
                    logger.LogException(new TimeoutException("Processing of the localities took longer than " + Config.LocalitiesProcessingTimeoutSecs + " s."));
                }
            }
            catch (AggregateException ex)
            {
                logger.LogException(ex.InnerException);
            }
        }

        /// <summary>
        /// Draws and logs the state of every locality that MiniLanmelio serves, and writes the CSV
        /// of LocIdForCsv.
        /// </summary>
        public static void RunRound()
        {
            OccupationMonitor monitor = new OccupationMonitor();
            using (MiniLanmelioClient client = new MiniLanmelioClient())
            {
                foreach (long id in client.GetAvailableMapLocalities())
                {
                    MapLocality ml = client.GetMaplocality(id);
                    Dictionary<long, WorkstationStatus> ws = client.GetMapLocalityWorkstationStatuses(id);
                    monitor.GenerateImage(ml, ws);
                    monitor.LogState(ml, ws);
                    if (id == Config.LocIdForCsv)
                    {
                        monitor.GenerateCsv(ml, ws);
                    }
                }
            }
        }
    }
}
