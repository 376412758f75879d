using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.ServiceModel;
using OccupationMonitorLib.DataAccess;
using OccupationMonitorLib.MiniLanmelio;
using Xunit;

namespace OccupationMonitorLib.Tests
{
    [Collection("StandIn")]
    public class OccupationMonitorTests
    {
        private OccupationMonitor monitor = new OccupationMonitor();

        internal static void Fetch(long id, out MapLocality ml, out Dictionary<long, WorkstationStatus> ws)
        {
            using (MiniLanmelioClient client = new MiniLanmelioClient())
            {
                ml = client.GetMaplocality(id);
                ws = client.GetMapLocalityWorkstationStatuses(id);
            }
        }

        /// <summary>
        /// Adds to the first study room a workstation whose Data (its id) is null.
        /// </summary>
        internal static void AddPcWithoutId(MapLocality ml)
        {
            MapObject room = ml.Studyrooms[0].RootMapObject;
            // Children is an array, so it is replaced by a longer copy.
            room.Children = room.Children.Concat(new[] { new MapObject { ObjectType = MapObjectType.Workstation } }).ToArray();
        }

        [Fact]
        public void GenerateImage_DrawsMapAndLegendWithStateColours()
        {
            MapLocality ml;
            Dictionary<long, WorkstationStatus> ws;
            Fetch(1, out ml, out ws);
            MapObject room = ml.Studyrooms[0].RootMapObject;
            MapObject nested = room.Children.Single(c => c.ObjectType == MapObjectType.Studyroom);
            // The nested room gets the outer room's label so that the two framed corners compare
            // pixel for pixel below.
            nested.Children.Single(c => c.ObjectType == MapObjectType.Label).Data = "Studovna";

            monitor.GenerateImage(ml, ws);

            using (Bitmap image = new Bitmap(new MemoryStream(monitor.GetImagesFromFile(1))))
            {
                Assert.Equal((int)ml.Width, image.Width);
                // The legend adds OccLegendHeight rows to the map's height.
                Assert.Equal((int)ml.Height + Config.OccLegendHeight, image.Height);
                // Free is green, Occupied red, and 104, whose state is NotSet, black.
                Assert.Equal(Color.Green.ToArgb(), TileCentre(image, room, 101));
                Assert.Equal(Color.Red.ToArgb(), TileCentre(image, room, 102));
                Assert.Equal(Color.Black.ToArgb(), TileCentre(image, room, 104));
                // Same label, same frame: the nested room's corner, at its place inside the room,
                // looks like the room's own.
                Assert.Equal(Corner(image, (int)room.X, (int)room.Y), Corner(image, (int)(room.X + nested.X), (int)(room.Y + nested.Y)));
            }
        }

        private static int[] Corner(Bitmap image, int x, int y)
        {
            // A 90 by 25 block from the given top-left corner, read row by row.
            return Enumerable.Range(0, 90 * 25).Select(p => image.GetPixel(x + p % 90, y + p / 90).ToArgb()).ToArray();
        }

        private static int TileCentre(Bitmap image, MapObject room, long pcId)
        {
            MapObject pc = room.Children.Single(c => c.ObjectType == MapObjectType.Workstation && (long)c.Data == pcId);
            int half = Config.PcBorderLength / 2;
            // Tile positions are relative to the room, so the room's offset is added; half a
            // border length reaches the tile centre.
            return image.GetPixel((int)(room.X + pc.X) + half, (int)(room.Y + pc.Y) + half).ToArgb();
        }

        [Fact]
        public void ImgsPaths_KeepsEachFileLockForLaterRequests()
        {
            // The lock is kept per path; a new monitor must hand back the same object, or two
            // instances would guard one file with different locks.
            object fileLock = ImgsPaths.GetPath(Config.OccImagesPath + "1.bmp");

            new OccupationMonitor();

            Assert.Same(fileLock, ImgsPaths.GetPath(Config.OccImagesPath + "1.bmp"));
        }

        [Fact]
        public void GetImagesFromFile_UnknownRoom_Faults()
        {
            Assert.Throws<FaultException>(() => monitor.GetImagesFromFile(999));
        }

        [Fact]
        public void GenerateCsv_WritesEveryWorkstationWithItsState()
        {
            MapLocality ml;
            Dictionary<long, WorkstationStatus> ws;
            Fetch(1, out ml, out ws);
            // The id-less workstation is left out, so there are six lines and each one has an id.
            AddPcWithoutId(ml);

            monitor.GenerateCsv(ml, ws);

            string[] lines = File.ReadAllLines(Config.OccXmlPath + "1.csv");
            Assert.Equal(new[] { "101;Free", "102;Occupied", "103;Off", "104;NotSet", "105;Free", "106;Occupied" }, lines);
        }

        [Fact]
        public void PcsCounts_IncludeNestedStudyrooms()
        {
            // Six PCs, nested room included; 101 and 105 are the two Free ones.
            Assert.Equal(2, monitor.GetFreePcsCount(1));
            Assert.Equal(6, monitor.GetPcsCount(1));
        }

        [Fact]
        public void PcsCounts_UnknownRoom_Fault()
        {
            Assert.Throws<FaultException>(() => monitor.GetFreePcsCount(999));
            Assert.Throws<FaultException>(() => monitor.GetPcsCount(999));
        }

        [Fact]
        public void GetAvailableLocalities_GivesEachIdAndName()
        {
            Dictionary<long, string> localities = monitor.GetAvailableLocalities();

            // The comparison goes by content, so the order of entries does not matter.
            Assert.Equal(new Dictionary<long, string> { { 1, "Knihovna" }, { 2, "Učebna" } }, localities);
        }
    }
}
