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
}
