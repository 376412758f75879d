using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using OccupationMonitorLib.DataObjects;
using OccupationMonitorLib.MiniLanmelio;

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
        {
            using (DbConnection connection = ConnectionSingleton.Instance.Connection)
            using (DbCommand command = connection.CreateCommand())
            {
                command.CommandText = "INSERT INTO LOG_ITEMS (ROOT_ID, PC_ID, LOG_TIME, STATE) VALUES (:rootId, :pcId, :logTime, :state)";
                AddParameter(command, "rootId", item.RootId);
                AddParameter(command, "pcId", item.PcId);
                AddParameter(command, "logTime", item.Time);
                AddParameter(command, "state", (int)item.State);
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Získání posledního záznamu o pc v dané lokalitě
        /// </summary>
        /// <param name="rootId">id lokality</param>
        /// <param name="pcId">id PC</param>
        /// <returns></returns>
        internal LogItem GetLastLog(long rootId, long pcId)
        {
            // A PC with no stored row gets a new LogItem with default values, so a first NotSet
            // state is not stored.
            LogItem logItem = new LogItem();

            using (DbConnection connection = ConnectionSingleton.Instance.Connection)
            using (DbCommand command = connection.CreateCommand())
            {
                command.CommandText = "SELECT ROOT_ID, PC_ID, LOG_TIME, STATE FROM LOG_ITEMS WHERE ROOT_ID = :rootId AND PC_ID = :pcId ORDER BY LOG_TIME DESC";
                AddParameter(command, "rootId", rootId);
                AddParameter(command, "pcId", pcId);
                using (DbDataReader reader = command.ExecuteReader())
                {
                    if (reader.Read())
                    {
                        logItem = ReadRow(reader);
                    }
                }
            }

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
            // Ordered by PC and then time, as IntervalsPreProcessors expects.
            List<LogItem> data = new List<LogItem>();

            using (DbConnection connection = ConnectionSingleton.Instance.Connection)
            using (DbCommand command = connection.CreateCommand())
            {
                command.CommandText = "SELECT ROOT_ID, PC_ID, LOG_TIME, STATE FROM LOG_ITEMS WHERE ROOT_ID = :rootId AND LOG_TIME BETWEEN :fromTime AND :toTime ORDER BY PC_ID, LOG_TIME";
                AddParameter(command, "rootId", rootId);
                AddParameter(command, "fromTime", from);
                AddParameter(command, "toTime", to);
                using (DbDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        data.Add(ReadRow(reader));
                    }
                }
            }

            return data;
        }

        /// <summary>
        /// Načtení řádku s daty
        /// </summary>
        /// <returns></returns>
        private static LogItem ReadRow(DbDataReader reader)
        {
            LogItem item = new LogItem(
                Convert.ToInt64(reader["ROOT_ID"]),
                Convert.ToInt64(reader["PC_ID"]),
                Convert.ToDateTime(reader["LOG_TIME"]),
                (WorkstationStatusEnum)Convert.ToInt32(reader["STATE"]));
            return item;
        }

        /// <summary>
        /// Adds a parameter that the command text names with a colon, as Oracle does.
        /// </summary>
        private static void AddParameter(DbCommand command, string name, object value)
        {
            DbParameter parameter = command.CreateParameter();
            parameter.ParameterName = name;
            parameter.Value = value;
            command.Parameters.Add(parameter);
        }
    }
}
