using System;
using System.Linq;
using MidaDex.Types;
using System.ServiceModel;

namespace MidaDex.Services
{
    /// <summary>
    /// Interface to update services when any of the servers or server types
    /// change
    /// </summary>
    [Obsolete("Use DatabaseSync2 instead")]
    public interface ISyncObjectWrapper
    {
        /// <summary>
        /// Called when the server is first loaded by the service. This is 
        /// the first point to set up anything that is dependent on the information from the server.
        /// </summary>
        /// <param name="server">The server that is being started.</param>
        void SetUp(ServerData.ServersRow server);

        /// <summary>
        /// Called whenever something about this server changes.
        /// </summary>
        /// <param name="server">The server that called the update.</param>
        void Update(ServerData.ServersRow server);

        /// <summary>
        /// Called when this server is removed from the database and is deleted from memory.
        /// This is the first chance at deconstructing the object. All children should be
        /// closed and shutdown during this phase. 
        /// </summary>
        void TearDown();

        /// <summary>
        /// Gets the ID of the "Server" object stored in the database.
        /// </summary>
        int ServerID { get; set; }

        /// <summary>
        /// The key used to uniquely identify the server as it is being
        /// created. Rather than a general purpose COM interop, the service
        /// differentiates between the object by the type and key, which should be
        /// either the SiteId or MonitoredSiteId.
        /// </summary>
        object Key { get; set; }

        /// <summary>
        /// Must be implemented to return a brand new instance of a wrapper for the
        /// object. This is used to get an abstract copy of the class.
        /// </summary>
        /// <returns>A new unloaded instance of the same type of object.</returns>
        ISyncObjectWrapper GetInstance();
    }
}
