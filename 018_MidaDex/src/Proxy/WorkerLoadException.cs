using System;

namespace MidaDex.Proxy
{
    /// <summary>
    /// The worker process could not be started or did not open its channel in time.
    /// </summary>
    public class WorkerLoadException : System.Exception
    {
        public int ErrorCode { get; private set; }

        public WorkerLoadException(string message, int errorCode) : base(message)
        {
            this.ErrorCode = errorCode;
        }
    }
}
