using System;

public partial class YV12Decoder
{
    public virtual void AddData(byte[] data, int streamId)
    {
        throw new InvalidOperationException("Current decoder type requires the frame width and height to be passed as an argument.");
    }

    /// <summary>
    /// Raises one YV12 frame (YUV 4:2:0 with V before U) of a stream this decoder handles; other streams are
    /// dropped.
    /// </summary>
    public virtual unsafe void AddData(byte[] data, int streamId, int width, int height)
    {
        if (Streams.Contains(streamId))
        {
            LanguageSupport.raise_raw_picture(this, yuvFrame, data, PixelFormat.PIX_FMT_YUV420P, true, width, height, streamId, decodedFrameHandler, rgbFrameHandler);
        }
    }
}
