/*
 * Event data for a connection: host and port, plus an optional title and numeric server ID; the
 * parameterless constructor leaves all four at their defaults.
 */
using System;

namespace MidaDex.Services.Receivers
{
    public class ConnectionEventArgs : EventArgs
    {
        public ConnectionEventArgs() { }

        public ConnectionEventArgs(string host, int port)
        {
            Host = host;
            Port = port;
        }

        public ConnectionEventArgs(string host, int port, string title, long serverID)
        {
            Host = host;
            Port = port;
            Title = title;
            ServerID = serverID;
        }

        public string Host { get; set; }
        public int Port { get; set; }
        public string Title { get; set; }
        public long ServerID { get; set; }
    }
}
