using System;
using System.Data.Common;


namespace OccupationMonitorLib.DataAccess
{
    /// <summary>
    /// This class handles any connections to Oracle database
    /// </summary>
    class ConnectionSingleton
    {
        
        /// <summary>
        /// Lazily created and not synchronised, so two threads reading Instance at the same time
        /// can each create an object.
        /// </summary>
        private static ConnectionSingleton _instance = null;

        /// <summary>
        /// String for connecting to Oracle
        /// </summary>
        public string ConnectionString { get; set; }

        /// <summary>
        /// ADO.NET provider whose factory makes the connections
        /// </summary>
        public string ProviderName { get; set; }
                     
        /// <summary>
        /// Constructor
        /// </summary>
        private ConnectionSingleton(){}

        /// <summary>
        /// Instance property (singleton)
        /// </summary>
        public static ConnectionSingleton Instance
        {
            // Creates the instance on first access; every later call returns that same object.
            get 
            {
                if (_instance == null)
                {
                    _instance = new ConnectionSingleton();
                }
                return _instance;
            }
        }
        
        /// <summary>
        /// A new, open connection for ConnectionString, made by ProviderName's factory; the caller
        /// disposes it.
        /// </summary>
        internal DbConnection Connection
        {
            get
            {
                DbConnection connection = DbProviderFactories.GetFactory(ProviderName).CreateConnection();
                connection.ConnectionString = ConnectionString;
                connection.Open();
                return connection;
            }
        }

        private void Reconnect()
        {
        }
    }
}
