using System;
using System.Collections.Generic;
using OccupationMonitorLib.MiniLanmelio;

namespace OccupationMonitorLib.DataAccess
{
    /// <summary>
    /// Used for managing Imgs paths and registering new ones.
    /// </summary>
    public static class ImgsPaths
    {
        /// <summary>
        /// Only the keys matter; each value is a fresh object, which makes it usable as a per-file
        /// lock.
        /// </summary>
        private static Dictionary<string, object> _paths;
        private static string _imgDirectory;
        /// <summary>
        /// Guards _paths, which concurrent requests read and extend.
        /// </summary>
        private static readonly object _sync = new object();

        /// <summary>
        /// For a first time
        /// </summary>
        /// <param name="dir">Path to img directory</param>
        public static void Initialize(string dir)
        {
            // Must be called before GetPath, which otherwise throws NullReferenceException on the
            // null dictionary. Later calls keep the registered paths and their lock objects.
            lock (_sync)
            {
                _paths = _paths ?? new Dictionary<string, object>();
                _imgDirectory = dir;
                Actualize();
            }
        }

        /// <summary>
        /// Registered file path
        /// </summary>
        /// <param Name="path"></param>
        /// <returns></returns>
        public static object GetPath(string path)
        {
            lock (_sync)
            {
                // On a miss, re-reads the localities once before throwing, so newly added maps
                // become known without a restart.
                if (_paths.ContainsKey(path))
                {
                    return _paths[path];
                }
                else
                {
                    Actualize();
                    if (_paths.ContainsKey(path))
                    {
                        return _paths[path];
                    }
                    else
                    {
                        throw new ArgumentException(string.Format("Path doesnt exist: {0}", path), "path");
                    } 
                }
            }
        }

        /// <summary>
        /// Get new locality maps
        /// </summary>
        private static void Actualize()
        {
            // Calls the service for every locality; a service failure propagates to the caller of
            // Initialize or GetPath.
            using (MiniLanmelioClient client = new MiniLanmelioClient())
            {
                MapLocality loc;
                long[] locIds = client.GetAvailableMapLocalities();
                string imgPath;
                for (int i = 0; i < locIds.Length; i++)
                {
                    loc = client.GetMaplocality(locIds[i]);
                    if (loc != null)
                    {
                        // File name is the directory text plus the locality id plus ".bmp", so the
                        // directory needs a trailing separator.
                        imgPath = _imgDirectory + loc.Id + ".bmp";
                        if (!_paths.ContainsKey(imgPath))
                        {
                            // Keys already present keep their existing lock object; entries are
                            // never removed.
                            _paths.Add(imgPath, new object());
                        }
                    }
                }
            }
        }
    }
}
