using System;

namespace OccupationMonitorLib.DataObjects
{
    /// <summary>
    /// Pro jeden pc ve vybrané lokalitě reprezentuje 
    /// čas zapnutí pc, jeho vypnutí a celkový čas obsazenosti
    /// </summary>
    public class OccupationInterval
    {
        /// <summary>
        /// Jednoznačný identifikátor lokality, kde se PC nachází
        /// </summary>
        public long RoomId { get; private set; }

        /// <summary>
        /// Id, odpovídající názvu PC
        /// </summary>
        public long PcId { get; private set; }

        /// <summary>
        /// Čas, kdy byl pc spuštěn
        /// </summary>
        public DateTime Login { get; private set; }

        /// <summary>
        /// Čas, kdy byl pc vypnut
        /// </summary>
        public DateTime Logout { get; private set; }

        /// <summary>
        ///Konstruktor
        /// </summary>
        /// <param name="roomId"></param>
        /// <param name="pcId"></param>
        /// <param name="lIn"></param>
        /// <param name="lOut"></param>
        public OccupationInterval(long roomId, long pcId, DateTime lIn, DateTime lOut)
        {
            RoomId = roomId;
            PcId = pcId;
            Login = lIn;
            Logout = lOut;
        }

        /// <summary>
        /// Pro otestování
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        override public bool Equals(object obj)
        {
            // Equal only when room, PC and both times all match.
            OccupationInterval item = obj as OccupationInterval;
            if (item == null)
            {
                return false;
            }

            if (this.RoomId == item.RoomId && this.PcId == item.PcId
                && this.Login == item.Login && this.Logout == item.Logout)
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
            // Consistent with Equals, since it combines the same four fields.
            return RoomId.GetHashCode() + PcId.GetHashCode() + Login.GetHashCode() + Logout.GetHashCode();
        }

        public override string ToString()
        {
            return "(" + RoomId + ", " + PcId + ", " + Login.ToString() + ", " + Logout.ToString() + ")";
        }
    }
}
