using System;
using System.Collections.Generic;
using System.Linq;
using OccupationMonitorLib.DataObjects;

namespace OccupationMonitorLib.DataAccess
{
    /// <summary>
    /// Třída, která řeší práci s databází týkající se LogItemů
    /// </summary>
    class LogItemsCatalog
    {
         
        /// <summary>
        /// Uložení dat do databáze
        /// </summary>
        /// <param name="item"> Data k uložení </param>
        internal void Create(LogItem item)
        { }

        /// <summary>
        /// Získání posledního záznamu o pc v dané lokalitě
        /// </summary>
        /// <param name="rootId">id lokality</param>
        /// <param name="pcId">id PC</param>
        /// <returns></returns>
        internal LogItem GetLastLog(long rootId, long pcId)
        {
            // Returns a new LogItem with default values whatever the arguments.
            LogItem logItem = new LogItem();

            return logItem;
        }

        /// <summary>
        /// Získání dat
        /// </summary>
        /// <param name="rootId">id lokality</param>
        /// <param name="from">Od</param>
        /// <param name="to">Do</param>
        /// <returns></returns>
        internal List<LogItem> GetItems(long rootId, DateTime from, DateTime to)
        {
            // Returns an empty list for every range.
            List<LogItem> data = new List<LogItem>();

            return data;
        }

        /// <summary>
        /// Načtení řádku s daty
        /// </summary>
        /// <returns></returns>
        private static LogItem ReadRow()
        {
            // Returns a LogItem with default values.
            LogItem item = new LogItem();
            return item;
        }
    }
}
