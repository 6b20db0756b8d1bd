/*
 * Exception type for camera failures; it carries only a message.
 */
using System;

namespace DevDwVmaxF
{
    public class CameraException : Exception
    {
        public CameraException(string message)
            : base(message)
        {
        }
    }
}
