using System;
using System.Linq;

/// <summary>
/// Decodes streams from files located at a specified file path.
/// </summary>
public class FileDecoder: IDecoder, IDecoderCallbackYUV
{
    public virtual event RGBFrameEventHandler RGBFrameAvailable;
    public virtual event YUVFrameEventHandler YUVFrameAvailable;
    public virtual event DecodedFrameEventHandler DecodedFrameAvailable;
    /// <summary>
    /// This is a private handler field, not an event, so outside code cannot subscribe to it.
    /// </summary>
    private DataFrameEventHandler dataFrameHandler;

    private bool reading;

    /// <summary>
    /// Initialize a new instance of FileDecoder.
    /// </summary>
    public FileDecoder()
    {
    }

    /// <summary>
    /// Stop the decoding process.
    /// </summary>
    public void Stop()
    {
        // This only clears the flag, so decoding stops when the read loop next checks it, not at
        // once.
        this.reading = false;
    }

    public event EventHandler EndOfStreamEvent;

    /// <summary>
    /// Like the frame raisers, this is safe to raise with no subscriber.
    /// </summary>
    protected void raise_EndOfStreamEvent(object sender, EventArgs e)
    {
        EventHandler handler = this.EndOfStreamEvent;
        if (handler != null)
        {
            handler(sender, e);
        }
    }

    public virtual void raise_RGBFrameAvailable(object sender, FrameEventArgs e)
    {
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
}
