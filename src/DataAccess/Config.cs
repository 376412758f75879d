/*
 * Reads application settings and the "Oracle" connection string through ConfigurationManager. No
 * value is kept in this class: each property get looks its key up again and converts it. Integer
 * settings pass through Convert.ToInt32, StatsPartSizeCoefficient is parsed with the invariant
 * culture, and the string settings come back as read, some via ToString and some directly.
 */
using System;
using System.Configuration;
using System.Linq;
using System.IO;

namespace OccupationMonitorLib.DataAccess
{
    /// <summary>
    /// static class for reading application configuration
    /// </summary>
    public static class Config
    {

        /// <summary>
        /// Path for logging errors that occured in service
        /// </summary>
        public static string OccServiceErrorLogPath
        {
            get
            {
                // ToString on a missing key fails: AppSettings yields null for an absent key, so
                // this getter, like LoggerErrorLogPath and EventLogSource, throws
                // NullReferenceException instead of returning null.
                return ConfigurationManager.AppSettings["OccServiceErrorLogPath"].ToString();
            }
        }

        public static string LoggerErrorLogPath
        {
            get
            {
                return ConfigurationManager.AppSettings["LoggerErrorLogPath"].ToString();
            }
        }
        public static string EventLogSource
        {
            get
            {
                return ConfigurationManager.AppSettings["EventLogSource"].ToString();
            }
        }

        /// <summary>
        /// Path to generated Imgs
        /// </summary>
        public static string OccImagesPath
        {
            get
            {
                // Returned directly, so an absent key gives null rather than an exception.
                return ConfigurationManager.AppSettings["OccImagesPath"];
            }
        }
         /// <summary>
        /// Drawing pen size
        /// </summary>
        public static int OccPenSize
        {
            get
            {
                // Convert.ToInt32 turns a missing key (null) into 0 and throws FormatException for
                // text that is not an integer, using the current culture; every integer setting
                // below behaves the same way.
                return Convert.ToInt32(ConfigurationManager.AppSettings["OccPenSize"]);
            }
        }

        /// <summary>
        /// Drawing legend height
        /// </summary>
        public static int OccLegendHeight
        {
            get
            {
                return Convert.ToInt32(ConfigurationManager.AppSettings["OccLegendHeight"]);
            }
        }

        public static int PcBorderLength
        {
            get
            {
                return Convert.ToInt32(ConfigurationManager.AppSettings["PcBorderLength"]);
            }
        }

        public static int PcLength
        {
            get
            {
                return Convert.ToInt32(ConfigurationManager.AppSettings["PcLength"]);
            }
        }
        
        /// <summary>
        /// Path to XML file
        /// </summary>
        public static string OccXmlPath
        {
            get
            {
                return ConfigurationManager.AppSettings["OccXmlPath"];
            }
        }

        /// <summary>
        /// Image width
        /// </summary>
        public static int StatsImgWidth
        {
            get
            {
                return Convert.ToInt32(ConfigurationManager.AppSettings["StatsImgWidth"]);
            }
        }

        /// <summary>
        /// Image height
        /// </summary>
        public static int StatsImgHeight
        {
            get
            {
                return Convert.ToInt32(ConfigurationManager.AppSettings["StatsImgHeight"]);
            }
        }

        /// <summary>
        /// Drawing pen size
        /// </summary>
        public static int StatsPenSize
        {
            get
            {
                return Convert.ToInt32(ConfigurationManager.AppSettings["StatsPenSize"]);
            }
        }

        /// <summary>
        /// Padding from edges of img
        /// </summary>
        public static int StatsImgPadding
        {
            get
            {
                return Convert.ToInt32(ConfigurationManager.AppSettings["StatsImgPadding"]);
            }
        }

        /// <summary>
        /// Horizontal axis part
        /// </summary>
        public static int StatsAxisPartLength
        {
            get
            {
                return Convert.ToInt32(ConfigurationManager.AppSettings["StatsAxisPartLength"]);
            }
        }

        /// <summary>
        /// Coefficient by which size of Stats square is multiplied
        /// (leaving some space between squares)
        /// </summary>
        public static float StatsPartSizeCoefficient
        {
            get
            {
                // The invariant culture needs a decimal point, so "0.8" gives 0.8f whatever the
                // machine locale; a comma is taken as a group separator, so "0,8" yields 8.
                return Convert.ToSingle(ConfigurationManager.AppSettings["StatsPartSizeCoefficient"], System.Globalization.CultureInfo.InvariantCulture);
            }

        }

        /// <summary>
        /// Connection string to Oracle database
        /// </summary>
        public static string OracleConnString
        {
            get
            {
                // Indexing ConnectionStrings with a name that has no entry yields null, so a
                // config without an "Oracle" connection string makes this and OracleProviderName
                // throw NullReferenceException.
                return ConfigurationManager.ConnectionStrings["Oracle"].ConnectionString;
            }
        }

        /// <summary>
        /// ADO.NET provider (invariant name) of the Oracle connection string
        /// </summary>
        public static string OracleProviderName
        {
            get
            {
                return ConfigurationManager.ConnectionStrings["Oracle"].ProviderName;
            }
        }


        public static string ServiceHostAddress
        {
            get
            {
                return ConfigurationManager.AppSettings["ServiceHostAddress"];
            }
        }

        public static int TimerIntervalsMiliSecs
        {
            get
            {
                // Parsed as an int, so a value above Int32.MaxValue (2147483647) throws
                // OverflowException.
                return Convert.ToInt32(ConfigurationManager.AppSettings["TimerIntervalsMiliSecs"]);
            }
        }

        public static int LocalitiesProcessingTimeoutSecs
        {
            get
            {
                return Convert.ToInt32(ConfigurationManager.AppSettings["LocalitiesProcessingTimeoutSecs"]);
            }
        }


        public static int LocIdForCsv
        {
            get
            {
                return Convert.ToInt32(ConfigurationManager.AppSettings["LocIdForCsv"]);

            }
        }
    }
}
