// Stand-in for the outside MiniLanmelio service: serves localities and workstation statuses
// from a plain XML data file.
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.Xml.Linq;
using OccupationMonitorLib.MiniLanmelio;

namespace MiniLanmelioStandIn
{
    /// <summary>
    /// Reads the data file afresh on each call, so an edited state shows on the next call.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    public class MiniLanmelioService : IMiniLanmelio
    {
        private string dataPath;

        public MiniLanmelioService(string dataPath)
        {
            this.dataPath = dataPath;
        }

        public long[] GetAvailableMapLocalities()
        {
            return Localities().Select(l => (long)l.Attribute("id")).ToArray();
        }

        /// <summary>
        /// Null for an unknown id.
        /// </summary>
        public MapLocality GetMaplocality(long id)
        {
            XElement locality = Find(id);
            if (locality == null)
            {
                return null;
            }

            return new MapLocality
            {
                Id = id,
                Name = (string)locality.Attribute("name"),
                Width = Number(locality, "width"),
                Height = Number(locality, "height"),
                Studyrooms = locality.Elements("studyroom").Select(r => new MapStudyroom { RootMapObject = ToMapObject(r) }).ToArray()
            };
        }

        /// <summary>
        /// The status of every workstation of the locality that has one in the file.
        /// </summary>
        public Dictionary<long, WorkstationStatus> GetMapLocalityWorkstationStatuses(long maplocId)
        {
            Dictionary<long, WorkstationStatus> result = new Dictionary<long, WorkstationStatus>();
            XElement locality = Find(maplocId);
            if (locality != null)
            {
                foreach (XElement pc in locality.Descendants("workstation").Where(w => w.Attribute("status") != null))
                {
                    WorkstationStatusEnum state = (WorkstationStatusEnum)Enum.Parse(typeof(WorkstationStatusEnum), (string)pc.Attribute("status"));
                    result[(long)pc.Attribute("id")] = new WorkstationStatus { StatusValue = state };
                }
            }
            return result;
        }

        private IEnumerable<XElement> Localities()
        {
            return XDocument.Load(dataPath).Root.Elements("locality");
        }

        private XElement Find(long id)
        {
            return Localities().FirstOrDefault(l => (long)l.Attribute("id") == id);
        }

        /// <summary>
        /// A study room's Data is its name, a workstation's its id, a label's its text; only
        /// study rooms get Children.
        /// </summary>
        private MapObject ToMapObject(XElement element)
        {
            MapObject mapObject = new MapObject
            {
                X = Number(element, "x"),
                Y = Number(element, "y"),
                Width = Number(element, "width"),
                Height = Number(element, "height")
            };

            if (element.Name == "studyroom")
            {
                mapObject.ObjectType = MapObjectType.Studyroom;
                mapObject.Data = (string)element.Attribute("name");
                mapObject.Children = element.Elements().Select(ToMapObject).ToArray();
            }
            else if (element.Name == "workstation")
            {
                mapObject.ObjectType = MapObjectType.Workstation;
                mapObject.Data = (long)element.Attribute("id");
            }
            else
            {
                mapObject.ObjectType = MapObjectType.Label;
                mapObject.Data = (string)element.Attribute("text");
            }
            return mapObject;
        }

        private static double Number(XElement element, string name)
        {
            return (double?)element.Attribute(name) ?? 0;
        }
    }
}
