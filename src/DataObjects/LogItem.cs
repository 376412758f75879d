using System;
using OccupationMonitorLib.MiniLanmelio;

namespace OccupationMonitorLib.DataObjects
{
    /// <summary>
    /// Objekt s nezpracovanými daty
    /// </summary>
    class LogItem
    {
        /// <summary>
        /// Jednoznačný identifikátor prostoru, kde se PC nachází. Umožňuje více PC stejného jména v různých prostorech
        /// </summary>
        public long RootId { get; set; }

        /// <summary>
        /// Id PC, odpovídající názvu PC
        /// </summary>
        public long PcId { get; set; }

        /// <summary>
        /// Čas změny stavu PC
        /// </summary>
        public DateTime Time { get; set; }

        /// <summary>
        /// Nově nastavený stav PC
        /// </summary>
        public WorkstationStatusEnum State { get; set; }

        /// <summary>
        ///Konstruktor
        /// </summary>
        public LogItem(){ }

        /// <summary>
        /// Fills every property at once; the parameterless constructor leaves them at their
        /// defaults.
        /// </summary>
        public LogItem(long root, long pc, DateTime time, WorkstationStatusEnum status)
        {
            RootId = root;
            PcId = pc;
            Time = time;
            State = status;
        }
        /// <summary>
        /// Pro otestování
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        override public bool Equals(object obj)
        {
            // Equal only when all four fields match; a null or non-LogItem argument gives false.
            LogItem item = obj as LogItem;
            if (item == null)
            {
                return false;
            }

            if (this.RootId == item.RootId && this.PcId == item.PcId
                && this.Time == item.Time && this.State == item.State)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public override int GetHashCode()
        {
            // Summing hashes is consistent with Equals, because equal items have equal fields.
            return RootId.GetHashCode() + PcId.GetHashCode() + Time.GetHashCode() + State.GetHashCode();
        }

        public override string ToString()
        {
            return "(" + RootId + ", " + PcId + ", " + Time.ToString() + ", " + State.ToString() + ")";
        }
    }
}
