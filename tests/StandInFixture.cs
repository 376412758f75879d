using System;
using System.IO;
using System.ServiceModel;
using System.Threading;
using MiniLanmelioStandIn;
using Xunit;

namespace OccupationMonitorLib.Tests
{
    /// <summary>
    /// Serves a copy of the stand-in's shipped data file at the address of the test config's
    /// client endpoint.
    /// </summary>
    public class StandInFixture : IDisposable
    {
        private ServiceHost host;

        public StandInFixture()
        {
            string dataPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "standin-localities.xml");
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "localities.xml"), dataPath, true);
            // Under Mono, opening a ServiceHost leaves an ambient transaction on the opening
            // thread, which would keep the tests' database writes uncommitted.
            Thread opener = new Thread(() => host = Program.Start("http://localhost:8744/MiniLanmelio", dataPath));
            opener.Start();
            opener.Join();
        }

        public void Dispose()
        {
            host.Close();
        }
    }

    [CollectionDefinition("StandIn")]
    public class StandInCollection : ICollectionFixture<StandInFixture>
    {
    }
}
