using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.Threading.Tasks;

namespace OccupationMonitorLib.MiniLanmelio {
    [ServiceContract(ConfigurationName = "MiniLanmelio.IMiniLanmelio")]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    public interface IMiniLanmelio {
        [OperationContract(Action = "http://tempuri.org/IMiniLanmelio/GetAvailableMapLocalities", ReplyAction = "http://tempuri.org/IMiniLanmelio/GetAvailableMapLocalitiesResponse")]
        long[] GetAvailableMapLocalities();

        [OperationContract(Action = "http://tempuri.org/IMiniLanmelio/GetAvailableMapLocalities", ReplyAction = "http://tempuri.org/IMiniLanmelio/GetAvailableMapLocalitiesResponse")]
        Task<long[]> GetAvailableMapLocalitiesAsync();

        [OperationContract(Action = "http://tempuri.org/IMiniLanmelio/GetMaplocality", ReplyAction = "http://tempuri.org/IMiniLanmelio/GetMaplocalityResponse")]
        MapLocality GetMaplocality(long id);

        [OperationContract(Action = "http://tempuri.org/IMiniLanmelio/GetMaplocality", ReplyAction = "http://tempuri.org/IMiniLanmelio/GetMaplocalityResponse")]
        Task<MapLocality> GetMaplocalityAsync(long id);

        [OperationContract(Action = "http://tempuri.org/IMiniLanmelio/GetMapLocalityWorkstationStatuses", ReplyAction = "http://tempuri.org/IMiniLanmelio/GetMapLocalityWorkstationStatusesResponse")]
        Dictionary<long, WorkstationStatus> GetMapLocalityWorkstationStatuses(long maplocId);

        [OperationContract(Action = "http://tempuri.org/IMiniLanmelio/GetMapLocalityWorkstationStatuses", ReplyAction = "http://tempuri.org/IMiniLanmelio/GetMapLocalityWorkstationStatusesResponse")]
        Task<Dictionary<long, WorkstationStatus>> GetMapLocalityWorkstationStatusesAsync(long maplocId);

        [OperationContract(Action = "http://tempuri.org/IMiniLanmelio/GetAllRunningReservations", ReplyAction = "http://tempuri.org/IMiniLanmelio/GetAllRunningReservationsResponse")]
        Reservation[] GetAllRunningReservations();

        [OperationContract(Action = "http://tempuri.org/IMiniLanmelio/GetAllRunningReservations", ReplyAction = "http://tempuri.org/IMiniLanmelio/GetAllRunningReservationsResponse")]
        Task<Reservation[]> GetAllRunningReservationsAsync();

        [OperationContract(Action = "http://tempuri.org/IMiniLanmelio/IsStudyRoomNowReserved", ReplyAction = "http://tempuri.org/IMiniLanmelio/IsStudyRoomNowReservedResponse")]
        bool IsStudyRoomNowReserved(long rid);

        [OperationContract(Action = "http://tempuri.org/IMiniLanmelio/IsStudyRoomNowReserved", ReplyAction = "http://tempuri.org/IMiniLanmelio/IsStudyRoomNowReservedResponse")]
        Task<bool> IsStudyRoomNowReservedAsync(long rid);
    }

    [DataContract(Name = "MapObjectType", Namespace = "http://schemas.datacontract.org/2004/07/LanmelioSDK.DataContracts")]
    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    public enum MapObjectType {
        [EnumMember]
        NotSet = 0,
        [EnumMember]
        Studyroom = 1,
        [EnumMember]
        Workstation = 2,
        [EnumMember]
        Notebook = 3,
        [EnumMember]
        Label = 4,
    }

    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [DataContract(Name = "WorkstationStatusEnum", Namespace = "http://schemas.datacontract.org/2004/07/LanmelioSDK.DataContracts")]
    public enum WorkstationStatusEnum {
        [EnumMember]
        NotSet = 0,
        [EnumMember]
        Off = 1,
        [EnumMember]
        Occupied = 2,
        [EnumMember]
        Free = 3,
        [EnumMember]
        Maintenance = 4,
    }

    [DataContract(Name = "MapLocality", Namespace = "http://schemas.datacontract.org/2004/07/LanmelioSDK.DataContracts")]
    public class MapLocality {
        [DataMember]
        public long Id { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public double Width { get; set; }

        [DataMember]
        public double Height { get; set; }

        [DataMember]
        public MapStudyroom[] Studyrooms { get; set; }
    }

    [DataContract(Name = "MapStudyroom", Namespace = "http://schemas.datacontract.org/2004/07/LanmelioSDK.DataContracts")]
    public class MapStudyroom {
        [DataMember]
        public MapObject RootMapObject { get; set; }
    }

    /// <summary>
    /// A study room, workstation or label of a map; Data holds a workstation's id (long) or a
    /// label's text, and only study rooms have Children.
    /// </summary>
    [DataContract(Name = "MapObject", Namespace = "http://schemas.datacontract.org/2004/07/LanmelioSDK.DataContracts")]
    public class MapObject {
        [DataMember]
        public MapObjectType ObjectType { get; set; }

        [DataMember]
        public object Data { get; set; }

        [DataMember]
        public double X { get; set; }

        [DataMember]
        public double Y { get; set; }

        [DataMember]
        public double Width { get; set; }

        [DataMember]
        public double Height { get; set; }

        [DataMember]
        public MapObject[] Children { get; set; }
    }

    [DataContract(Name = "WorkstationStatus", Namespace = "http://schemas.datacontract.org/2004/07/LanmelioSDK.DataContracts")]
    public class WorkstationStatus {
        [DataMember]
        public WorkstationStatusEnum StatusValue { get; set; }
    }

    [DataContract(Name = "Reservation", Namespace = "http://schemas.datacontract.org/2004/07/LanmelioSDK.DataContracts")]
    public class Reservation {
    }

    /// <summary>
    /// Client of the MiniLanmelio service; its endpoint is the config's client endpoint for the
    /// contract MiniLanmelio.IMiniLanmelio.
    /// </summary>
    public class MiniLanmelioClient : ClientBase<IMiniLanmelio> {
        public long[] GetAvailableMapLocalities() {
            return Channel.GetAvailableMapLocalities();
        }

        public MapLocality GetMaplocality(long id) {
            return Channel.GetMaplocality(id);
        }

        public Dictionary<long, WorkstationStatus> GetMapLocalityWorkstationStatuses(long maplocId) {
            return Channel.GetMapLocalityWorkstationStatuses(maplocId);
        }
    }
}
