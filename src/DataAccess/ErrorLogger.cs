using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Diagnostics;

namespace OccupationMonitorLib.DataAccess
{
    /// <summary>
    /// Logovani chyb
    /// </summary>
    public class ErrorLogger
    {
        /// <summary>
        /// Cesta do souboru s chybami
        /// </summary>
        private string _path;
        /// <summary>
        /// Jmeno prislusneho souboru s id service (pokud je mezi sluzbami nejaka shoda
        /// sdile to stejny soubor)
        /// </summary>
        private string _fileName;
        private object _locker;
        private string _eventLogSource;

        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="path"> cesta k souboru</param>
        /// <param name="prefix">Jmeno service</param>
        public ErrorLogger(
            string path,
            string prefix,
            string logSource)
        {
            // Per-instance lock, so only writes through the same logger are serialised; separate
            // loggers pointing at one file can interleave.
            _locker = new object();
            _path = path;
            _eventLogSource = logSource;
            Regex rgx = new Regex("[^a-zA-Z0-9]");
            // Keeps only ASCII letters and digits so the service name is usable as a file name;
            // different names that reduce to the same text share one log file.
            _fileName = rgx.Replace(prefix, "");
        }

        /// <summary>
        /// Pokus o logovani v souboru + event log v pripade selhani
        /// </summary>
        /// <param name="ex">Zaznamenana vyjimka</param>
        public void LogException(System.Exception ex)
        {
            try
            {
                lock (_locker)
                {
                    // _path and _fileName are joined with no separator, so the configured path
                    // must end with one; ".txt" is appended.
                    using (StreamWriter sw = File.AppendText(_path + _fileName + ".txt"))
                    {
                        sw.WriteLine(
                            DateTime.Now
                            + " Message: "
                            + GetExceptionMessage(ex)
                            + "Source: "
                            + ex.Source
                            + " Stack Trace: "
                            + ex.StackTrace);
                    }
                }
            }
            catch (System.Exception exept)
            {
                try
                {
                    // Creating a source needs administrative rights, and the method returns right
                    // after creating it, so the exception that triggered this fallback is not
                    // written.
                    if (!EventLog.SourceExists(_eventLogSource))
                    {
                        EventLog.CreateEventSource(_eventLogSource, "Application");
                        return;
                    }

                    using (EventLog eventLog = new EventLog())
                    {
                        eventLog.Source = _eventLogSource;
                        string origException = string.Format(
                            "Original exception: {0}{1}StackTrace: {2}",
                            GetExceptionMessage(ex),
                            Environment.NewLine,
                            ex.StackTrace);
                        string eventLogException = string.Format(
                            "Exception thrown while logging to file: {0}{1}StackTrace: {2}",
                            GetExceptionMessage(exept),
                            Environment.NewLine,
                            exept.StackTrace);
                        string desc = string.Format(
                            "{0}{1}-----------{1}{2}",
                            origException,
                            Environment.NewLine,
                            eventLogException);
                        // Any failure here is swallowed by the empty catch below, so logging never
                        // throws to the caller.
                        eventLog.WriteEntry(desc, EventLogEntryType.Error);
                    }
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Rekurzivni prochazeni vyjimkami (aby se nezaznamenal popis pouze 
        /// vrchni vyjimky)
        /// </summary>
        /// <param name="ex"> vstupni vyjimka</param>
        /// <returns>retezec obsahujici vsechny vyjimky</returns>
        private StringBuilder GetExceptionMessage(System.Exception ex)
        {
            // Concatenates Message of the exception and every inner exception with no separator
            // between them.
            StringBuilder sb = new StringBuilder();

            sb.Append(ex.Message);
            if (ex.InnerException != null)
            {
                return sb.Append(GetExceptionMessage(ex.InnerException));
            }
            return sb;
        }
    }
}
