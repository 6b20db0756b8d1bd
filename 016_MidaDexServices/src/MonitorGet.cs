using System.Collections.Generic;
using System.Linq;
using MidaDex.Services.Monitors;

namespace MidaDex.Services
{
    /// <summary>
    /// Simple generic class to return monitors from the MonitorManager
    /// </summary>
    /// <typeparam name="T">Monitor type</typeparam>
    internal static class MonitorGet<T> where T : Monitor
    {
        /// <summary>
        /// Gets the first Monitor of the specified type
        /// </summary>
        /// <returns>Monitor or null</returns>
        public static T MonitorGetFirst()
        {
            // Returns null when no monitor has exactly type T; subclasses of T are not matched.
            return (T)MonitorManager.Instance.FindByType(typeof(T)).FirstOrDefault<Monitor>();
        }

        /// <summary>
        /// Gets all Monitors of the specified type. 
        /// </summary>
        /// <returns>Monitor list (may not be present)</returns>
        public static IEnumerable<T> MonitorGetAll()
        {
            // Lazy: this re-reads the manager's list on each enumeration and may yield nothing.
            return MonitorManager.Instance.FindByType(typeof(T)).Select(m => (T)m);
        }
    }
}
