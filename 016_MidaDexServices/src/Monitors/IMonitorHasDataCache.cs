using MidaDex.Services.Monitors;
using System;
using System.Management;

namespace MidaDex.Services.Monitors
{
    /// <summary>
    /// A monitor that caches its data for a period of time.
    /// </summary>
    internal interface IMonitorHasDataCache
    {
        /// <summary>
        /// How long collected data is reused before it is sampled again.
        /// </summary>
        TimeSpan DataCacheTime { get; set; }
    }
}
