/*
 * Registers this machine's name, a service name and a port in a SQL Server database every 45
 * seconds through the stored procedure spServiceRegister. Start creates a timer that runs Update
 * at once and then every 45 seconds on a thread-pool thread, and Stop disposes it. Each Update
 * opens its own connection and only reads the fields set in the constructor.
 */
using System;
using System.Data.SqlClient;
using System.Threading;

namespace MidaDex.Services.HttpInterface
{
    public class ServiceRegistry
    {
        private string _connectionString;
        private string _serviceName;
        private int _port;
        private Timer updateTimer;

        public ServiceRegistry(string SQLConnectionString, string ServiceName, int HttpPort)
        {
            _connectionString = SQLConnectionString;
            _serviceName = ServiceName;
            _port = HttpPort;
        }

        public void Start()
        {
            updateTimer = new Timer(new TimerCallback(Update), null, new TimeSpan(0), TimeSpan.FromSeconds(45.0));
        }

        public void Stop()
        {
            if (updateTimer != null)
            {
                updateTimer.Dispose();
                // Clearing the field makes a second Stop do nothing and lets a later Start create
                // a fresh timer.
                updateTimer = null;
            }
        }

        private void Update(Object ThreadState)
        {
            // Any exception, including a failed connection, is discarded so the timer callback
            // never throws, and the next tick simply tries again.
            try
            {
                using (SqlConnection dbc = new SqlConnection(_connectionString))
                {
                    using (SqlCommand cmd = new SqlCommand("spServiceRegister", dbc))
                    {
                        dbc.Open();
                        try
                        {
                            cmd.CommandType = System.Data.CommandType.StoredProcedure;
                            // The machine name is read on every tick instead of being stored when
                            // the object is built.
                            cmd.Parameters.AddWithValue("@ServerName", System.Environment.MachineName);
                            cmd.Parameters.AddWithValue("@ServiceName", _serviceName);
                            cmd.Parameters.AddWithValue("@TracePort", _port);
                            cmd.ExecuteNonQuery();
                        }
                        finally
                        {
                            dbc.Close();
                        }
                    }
                }
            }
            catch { }
        }
    }
}
