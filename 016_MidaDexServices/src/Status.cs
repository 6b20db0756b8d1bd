namespace MidaDex.Services
{
    /// <summary>
    /// The running state of a service or connection.
    /// </summary>
    public enum Status
    {
        /// <summary>
        /// No member is 0, so default(Status) is an unnamed value, not UNKNOWN.
        /// </summary>
        UNKNOWN = -1,
        STARTING = 1,
        STARTED = 2,
        RUNNING = 3,
        STOPPING = 4,
        STOPPED = 5,
        CONNECTED = 6,
        DISCONNECTED = 7,
        RESTART = 8
    }
}
