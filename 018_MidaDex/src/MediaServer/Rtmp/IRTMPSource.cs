/*
 * A media source that feeds an RTMP stream. Callers drive it with Play, Pause, Stop and Seek, and
 * the Supports flags tell whether Seek, Pause and Length apply. Output arrives as FLV tags through
 * an event, and loss of input arrives through a second event.
 */
using System;

namespace MidaDex.MediaServer.Rtmp
{
    public interface IRTMPSource
    {
        void Stop();
        void Play();
        void Pause();

        bool SupportsSeek { get; }
        bool SupportsPause { get; }
        bool SupportsLength { get; }

        void Seek(long seekTo);

        bool Paused { get; }
        long Length { get; }

        event EventHandler<FLVTagEventArgs> FLVTagReceived;
        event EventHandler<EventArgs> InputStreamLost;
    }
}
