/*
 * Declares the operations OccupationMonitor serves over WCF, exposed by the host at
 * ServiceHostAddress on a BasicHttpBinding endpoint. The host's timed round calls GenerateImage,
 * LogState and, for LocIdForCsv alone, GenerateCsv on a local instance, in that order.
 */
using OccupationMonitorLib.Enums;
using OccupationMonitorLib.MiniLanmelio;
using System.Collections.Generic;
using System.ServiceModel;

namespace OccupationMonitorInterface
{
    /// <summary>
    /// Service contract of OccupationMonitor.
    /// </summary>
    [ServiceContract]
    public interface IOccupationMonitor
    {
        [OperationContract]
        byte[] GetImagesFromFile(long roomId);

        /// <summary>
        /// The ws dictionary is keyed by workstation id, as MiniLanmelio's status call returns it.
        /// </summary>
        [OperationContract]
        void GenerateImage(MapLocality ml, Dictionary<long, WorkstationStatus> ws);

        [OperationContract]
        void GenerateCsv(MapLocality ml, Dictionary<long, WorkstationStatus> ws);

        [OperationContract]
        byte[] GetStatsImg(long roomId, StatFormat format);

        [OperationContract]
        int GetFreePcsCount(long roomId);

        [OperationContract]
        int GetPcsCount(long roomId);

        [OperationContract]
        Dictionary<long, string> GetAvailableLocalities();

        [OperationContract]
        void LogState(MapLocality ml, Dictionary<long, WorkstationStatus> ws);
    }
}
