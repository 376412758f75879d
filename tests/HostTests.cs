using System.IO;
using OccupationMonitorHost;
using OccupationMonitorLib.DataAccess;
using Xunit;

namespace OccupationMonitorLib.Tests
{
    [Collection("StandIn")]
    public class HostTests
    {
        [Fact]
        public void RunRound_DrawsEveryLocalityAndWritesTheCsvOfLocIdForCsvAlone()
        {
            // Deleting both output folders first means every file asserted below can only come
            // from this round.
            foreach (string folder in new[] { Config.OccImagesPath, Config.OccXmlPath })
            {
                if (Directory.Exists(folder))
                {
                    Directory.Delete(folder, true);
                }
            }

            Program.RunRound();

            Assert.True(File.Exists(Config.OccImagesPath + "1.bmp"));
            Assert.True(File.Exists(Config.OccImagesPath + "2.bmp"));
            Assert.Equal(new[] { Config.OccXmlPath + Config.LocIdForCsv + ".csv" }, Directory.GetFiles(Config.OccXmlPath));
        }
    }
}
