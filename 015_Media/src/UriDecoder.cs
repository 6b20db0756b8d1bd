/*
 * Exposes events that report RGB, YUV and decoded video frames, data frames, audio frames and end
 * of stream. Each event has a raiser that does nothing when no handler is attached. The class also
 * declares a native format context, a packet queue, interrupt and timeout structures, separate
 * read and decode threads with their running flags, and a lock object.
 */
using System;
using System.Linq;

/// <summary>
/// Retrieves a stream from the content at a specified URI.
/// </summary>
public class UriDecoder: IDecoder, IDecoderCallbackYUV, IDecoderCallbackData, IDecoderCallbackAudio
{
    public virtual event RGBFrameEventHandler RGBFrameAvailable;
    public virtual event YUVFrameEventHandler YUVFrameAvailable;
    public virtual event DecodedFrameEventHandler DecodedFrameAvailable;
    public virtual event DataFrameEventHandler DataFrameAvailable;
    public virtual event DecodedAudioFrameEventHandler AudioFrameAvailable;

    unsafe private AVFormatContext* formatContext;
    private System.Threading.Thread readThread;
    private System.Threading.Thread decodeThread;
    private bool reading;
    private bool decoding;
    unsafe private PacketQueue* packetQueue;
    unsafe private AVIOInterruptCB* int_cb;
    unsafe private TimeoutStruct* timeoutStruct;
    private object syncLock;

    public event EventHandler EndOfStreamEvent;

    /// <summary>
    /// The constructor does no setup, so the pointers stay null, the flags stay false, and syncLock
    /// and both threads stay null.
    /// </summary>
    public UriDecoder()
    {
    }

    /// <summary>
    /// Safe with no subscribers, like the raisers below, which do nothing when no handler is attached.
    /// </summary>
    protected void raise_EndOfStreamEvent(object sender, EventArgs e)
    {
        // Copying the delegate to a local before the null check means a handler removed on another
        // thread between the check and the call cannot leave a null to invoke.
        EventHandler handler = this.EndOfStreamEvent;
        if (handler != null)
        {
            handler(sender, e);
        }
    }

    public virtual void raise_RGBFrameAvailable(object sender, FrameEventArgs e)
    {
        // The ?. operator reads the event field once, which gives the same race protection as the
        // local copy above.
        this.RGBFrameAvailable?.Invoke(sender, e);
    }

    public virtual void raise_YUVFrameAvailable(object sender, FrameEventArgs e)
    {
        this.YUVFrameAvailable?.Invoke(sender, e);
    }

    public virtual void raise_DecodedFrameAvailable(object sender, DecodedFrameEventArgs e)
    {
        this.DecodedFrameAvailable?.Invoke(sender, e);
    }

    public virtual void raise_DataFrameAvailable(object sender, DataFrameEventArgs e)
    {
        // Does nothing if no handler is attached.
        this.DataFrameAvailable?.Invoke(sender, e);
    }

    public virtual void raise_AudioFrameAvailable(object sender, DecodedAudioFrameEventArgs e)
    {
        this.AudioFrameAvailable?.Invoke(sender, e);
    }
}
