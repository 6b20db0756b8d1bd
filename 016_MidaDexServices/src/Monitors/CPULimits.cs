using System;

namespace MidaDex.Services.Monitors
{
    /// <summary>
    /// Delegate called when CPU limit has been exceeded.
    /// </summary>
    /// <param name="sender">The object which sent the event.</param>
    /// <param name="e">The information about the CPU status.</param>
    public delegate void CPULimitExceeded(object sender, CPULimitEventArgs e);

    /// <summary>
    /// Delegate called when CPU limit has been restored.
    /// </summary>
    /// <param name="sender">The object which sent the event.</param>
    /// <param name="e">The information about the CPU status.</param>
    public delegate void CPULimitRestored(object sender, CPULimitEventArgs e);

    /// <summary>
    /// Delegate called when memory limit has been exceeded.
    /// </summary>
    /// <param name="sender">The object which sent the event.</param>
    /// <param name="e">The information about the memory status.</param>
    public delegate void MemoryLimitExceeded(object sender, MemoryLimitEventArgs e);

    /// <summary>
    /// Delegate called when memory limit has been restored.
    /// </summary>
    /// <param name="sender">The object which sent the event.</param>
    /// <param name="e">The information about the memory status.</param>
    public delegate void MemoryLimitRestored(object sender, MemoryLimitEventArgs e);

    /// <summary>
    /// The status of the service that is running on the operating system.
    /// </summary>
    public enum Status
    {
        /// <summary>
        /// Numbering starts at 1, so default(Status) is 0 and names no member. MemoryLimitEventArgs
        /// starts at Normal explicitly for this reason. Later members follow as 2, 3 and 4.
        /// </summary>
        Normal = 1,
        EndUser,
        Videowall,
        Maximum
    }
}
