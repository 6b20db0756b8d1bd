/*
 * Failover status stub: UpdateDatabase ignores the service name and the connection string and
 * returns Active false with this machine's name as ActiveLocation.
 */
using System;

namespace MidaDex.Services.ServiceFailover
{
    class ServiceFailoverData : IServiceFailoverData
    {
        public string SQLConnectionString
        { get; set; }

        public ServiceFailoverData(string SQLConnectionString)
        {
            this.SQLConnectionString = SQLConnectionString;
        }

        public ActiveResult UpdateDatabase(string ServiceName)
        {
            return new ActiveResult()
            {
                Active = false,
                ActiveLocation = Environment.MachineName
            };
        }
    }

    public class ActiveResult
    {
        public bool Active { get; set; }
        public string ActiveLocation { get; set; }
    }
}
