/*
 * Event data that carries one FLVTag to event handlers.
 */
using System;

namespace MidaDex.MediaServer.Rtmp
{
	public class FLVTagEventArgs : EventArgs
    {
        public FLVTag Tag { get; set; }

        public FLVTagEventArgs(FLVTag tag)
        {
            this.Tag = tag;
        }
    }
}
