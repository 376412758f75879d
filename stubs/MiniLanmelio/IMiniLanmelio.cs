// Stand-in for the outside MiniLanmelio service: its contract, with only the operations that
// OccupationMonitorLib calls.
using System.Collections.Generic;
using System.ServiceModel;
using OccupationMonitorLib.MiniLanmelio;

namespace MiniLanmelioStandIn
{
    /// <summary>
    /// Named and namespaced as the client's contract expects its actions.
    /// </summary>
    [ServiceContract]
    public interface IMiniLanmelio
    {
        [OperationContract]
        long[] GetAvailableMapLocalities();

        [OperationContract]
        MapLocality GetMaplocality(long id);

        [OperationContract]
        Dictionary<long, WorkstationStatus> GetMapLocalityWorkstationStatuses(long maplocId);
    }
}
