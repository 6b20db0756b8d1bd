using System.Data;
using System.Collections.Generic;
using MidaDex.Proxy.Media_Server;

namespace MidaDex.Proxy.Database {
    /// <summary>
    /// Storage for proxy servers, their workers and client routes, used to pick a server for a
    /// session and to track load.
    /// </summary>
    public interface IProxyDataSource {
        /// <summary>
        /// Get a Proxy Server depending on its connection parameters
        /// </summary>
        ProxyServerRecord GetProxyServer(SessionParams sessionParams);

        /// <summary>
        /// live picks between the live and playback form of the lookup.
        /// </summary>
        ProxyServerRecord GetProxyServer(SessionParams sessionParams, bool live);

        /// <summary>
        /// resolution and quality are plain ints here, not the Size and Quality types used on the
        /// wire.
        /// </summary>
        ProxyServerRecord GetProxyServer(SessionParams sessionParams, int cameraNumber, string extraValue, int resolution);

        ProxyServerRecord GetProxyServer(SessionParams sessionParams, int cameraNumber, string extraValue, int resolution, int quality);

        ProxyServerRecord GetProxyServer(SessionParams sessionParams, int[] cameraNumbers, string[] extraValues, int resolution);

        ProxyServerRecord GetProxyServer(SessionParams sessionParams, int[] cameraNumbers, string[] extraValues, int resolution, int quality);

        /// <summary>
        /// Every argument is an object, so any kind of value can be passed for each match field.
        /// </summary>
        ProxyServerRecord GetProxyServer(object deviceType, object host, object port, object username, object password, object extraValue, object input1, object input2, object cameraNumbers,
            object live, object quality, object resolution, object deviceExtraValue, object deviceExtraValues);

        /// <summary>
        /// Remove all ProxyServers where there are no workers running on them
        /// </summary>
        void ServerCleanup();

        /// <summary>
        /// Remove all ProxyServers which have the same host name that are less busy than the last one.
        /// </summary>
        void ServerDuplicationCleanup(string host);

        /// <summary>
        /// Add a ProxyServer to the list
        /// </summary>
        long AddServer(ProxyServerRecord server);

        /// <summary>
        /// Add a ProxyServer to the list
        /// </summary>
        long AddServer(string host, int port, int cpu = 0, int ram = 0);

        /// <summary>
        /// Update an existing Proxy Server
        /// </summary>
        long UpdateServer(ProxyServerRecord server);

        /// <summary>
        /// Update an existing Proxy Server
        /// </summary>
        long UpdateServer(long serverId, string host, int port, int cpu, int ram);

        /// <summary>
        /// Remove a ProxyServer from the database
        /// </summary>
        bool RemoveServer(long serverId);

        /// <summary>
        /// Add a Worker to a ProxyServer
        /// </summary>
        bool AddWorker(long serverId, string guid, ProxyWorkerArguments arguments);

        /// <summary>
        /// Update a Worker
        /// </summary>
        bool UpdateWorker(string workerGuid, ProxyWorkerArguments arguments);

        /// <summary>
        /// Remove a Worker from a Server
        /// </summary>
        bool RemoveWorker(string workerGuid);

        /// <summary>
        /// Add a client and associate it with the server's guid
        /// </summary>
        void AddClient(string clientGuid, string workerGuid);

        /// <summary>
        /// Update a client and its associate a worker with the server's guid
        /// </summary>
        void UpdateClient(string clientGuid, string workerGuid);

        /// <summary>
        /// Remove a client from the database.
        /// </summary>
        bool RemoveClient(string clientGuid);

        /// <summary>
        /// Get a client from the database.
        /// </summary>
        ClientRouteRecord GetClientRoute(string clientGuid);

        /// <summary>
        /// Add a rule to a proxy server
        /// </summary>
        void AddRule(long serverId, bool include, string device);

        /// <summary>
        /// Return the proxy servers list as a datatable
        /// </summary>
        /// <returns>The datatable</returns>
        DataTable GetProxyServers();

        /// <summary>
        /// Return a list of proxy server records.
        /// </summary>
        List<ProxyServerRecord> GetProxyServersList();
    }
}
