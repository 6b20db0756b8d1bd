using System;

namespace MidaDex.Proxy
{
    /// <summary>
    /// A call that the worker's current state does not allow.
    /// </summary>
    public class WorkerStateException : System.Exception
    {
        public string WorkerGuid { get; private set; }
        public string ClientGuid { get; private set; }

        public WorkerStateException(string message, string workerGuid, string clientGuid) : base(message)
        {
            this.WorkerGuid = workerGuid;
            this.ClientGuid = clientGuid;
        }
    }
}
