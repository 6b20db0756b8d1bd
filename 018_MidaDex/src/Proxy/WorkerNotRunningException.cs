/*
 * Exception type whose single constructor hands its message to System.Exception.
 */
using System;

namespace MidaDex.Proxy
{
    public class WorkerNotRunningException : System.Exception 
    {
        public WorkerNotRunningException(string message): base(message)
        {
 
        }
    }

}
