using System;
using System.IO;

namespace MidaDex.Services.Monitors
{
    /// <summary>
    /// Physical memory figures of this machine in megabytes, read from /proc/meminfo (what Mono
    /// offers in place of the Windows memory APIs).
    /// </summary>
    public static class PerformanceInfo
    {
        public static Int64 TotalMemory()
        {
            return MemInfo("MemTotal:");
        }

        public static Int64 AvailableMemory()
        {
            return MemInfo("MemAvailable:");
        }

        private static Int64 MemInfo(string key)
        {
            foreach (string line in File.ReadAllLines("/proc/meminfo"))
            {
                if (line.StartsWith(key, StringComparison.Ordinal))
                    return Int64.Parse(line.Substring(key.Length).Trim().Split(' ')[0]) / 1024;
            }
            return 0;
        }
    }
}
