using System;

public partial class YUV420pDecoder
{
    public virtual void AddData(byte[] data, int streamId)
    {
        throw new InvalidOperationException("Current decoder type requires the frame width and height to be passed as an argument.");
    }

    /// <summary>
    /// Raises one planar YUV 4:2:0 frame of a stream this decoder handles; other streams are
    /// dropped.
    /// </summary>
    public virtual unsafe void AddData(byte[] data, int streamId, int width, int height)
    {
        if (Streams.Contains(streamId))
        {
            LanguageSupport.raise_raw_picture(this, yuvFrame, data, PixelFormat.PIX_FMT_YUV420P, false, width, height, streamId, decodedFrameHandler, rgbFrameHandler);
        }
    }
}
