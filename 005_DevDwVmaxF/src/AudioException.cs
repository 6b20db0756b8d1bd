/*
 * Exception type for audio failures; it carries only a message.
 */
using System;

namespace DevDwVmaxF
{
    public class AudioException : Exception
    {
        public AudioException(string message)
            : base(message)
        {
        }
    }
}
