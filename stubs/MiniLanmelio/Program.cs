// Stand-in for the outside MiniLanmelio service: a console program that serves the data file
// over BasicHttpBinding until Enter is pressed.
using System;
using System.Configuration;
using System.ServiceModel;
using System.Threading;

namespace MiniLanmelioStandIn
{
    public class Program
    {
        /// <summary>
        /// Argument: the data file; by default stubs/MiniLanmelio/localities.xml under the
        /// current folder.
        /// </summary>
        public static void Main(string[] args)
        {
            string dataPath = args.Length > 0 ? args[0] : "stubs/MiniLanmelio/localities.xml";
            using (ServiceHost host = Start(ConfigurationManager.AppSettings["Address"], dataPath))
            {
                Console.WriteLine("MiniLanmelio stand-in at {0}, data {1}. Press Enter to stop.", host.BaseAddresses[0], dataPath);
                // Without a console to read from, it serves until it is stopped.
                if (Console.ReadLine() == null)
                {
                    Thread.Sleep(Timeout.Infinite);
                }
            }
        }

        /// <summary>
        /// Opens the service at the address; the endpoint is added in code, as Mono refuses a
        /// service element in config.
        /// </summary>
        public static ServiceHost Start(string address, string dataPath)
        {
            ServiceHost host = new ServiceHost(new MiniLanmelioService(dataPath), new Uri(address));
            host.AddServiceEndpoint(typeof(IMiniLanmelio), new BasicHttpBinding(), "");
            host.Open();
            return host;
        }
    }
}
