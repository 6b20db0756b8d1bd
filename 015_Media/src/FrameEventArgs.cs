using System;

/// <summary>
/// EventArgs representing a RGB or YUV frame.
/// </summary>
public class FrameEventArgs : EventArgs
{
    /// <summary>
    /// Pointer to frame data.
    /// </summary>
    public IntPtr Data;
    /// <summary>
    /// Size in bytes of frame data.
    /// </summary>
    public int Length;
    /// <summary>
    /// Frame width.
    /// </summary>
    public int Width;
    /// <summary>
    /// Frame height.
    /// </summary>
    public int Height;
    /// <summary>
    /// Frame linesize (normally equal to the width; padded to align to 32-bit)
    /// </summary>
    public int Stride;
    /// <summary>
    /// The stream id.
    /// </summary>
    public int StreamId;

    /// <summary>
    /// Initializes a new instance of the FrameEventArgs class.
    /// </summary>
    /// <param name="data">Pointer to frame data</param>
    /// <param name="length">Length of frame data</param>
    /// <param name="width">Frame width</param>
    /// <param name="height">Frame height</param>
    /// <param name="stride">Frame linesize</param>
    /// <param name="streamId">ID of the associated stream</param>
    public FrameEventArgs(IntPtr data, int length, int width, int height, int stride, int streamId)
    {
        // Only the pointer is stored and no pixel data is copied, so Data is valid only as long as
        // the caller keeps that buffer alive.
        this.Data = data;
        this.Length = length;
        this.Width = width;
        this.Height = height;
        // Stride can exceed the bytes per row because rows may be padded, so walk rows by Stride
        // rather than by Width.
        this.Stride = stride;
        this.StreamId = streamId;
    }
}

/// <summary>
/// EventArgs representing a decoded audio frame.
/// </summary>
public class DecodedAudioFrameEventArgs : EventArgs
{
    /// <summary>
    /// Pointer to audio data.
    /// </summary>
    public IntPtr Data;
    /// <summary>
    /// Size in bytes of audio data.
    /// </summary>
    public int Length;

    /// <summary>
    /// Initializes a new instance of the DecodedAudioFrameEventArgs class.
    /// </summary>
    /// <param name="data">Pointer to decoded audio data</param>
    /// <param name="length">Size of decoded audio data in bytes</param>
    public DecodedAudioFrameEventArgs(IntPtr data, int length)
    {
        // Only the pointer is stored, so the audio data must stay alive while a handler reads it.
        this.Data = data;
        this.Length = length;
    }
}

/// <summary>
/// EventArgs representing a Decoded YUV or RGB frame.
/// </summary>
public class DecodedFrameEventArgs : EventArgs
{
    /// <summary>
    /// The raw pointer does not keep its memory alive, so handlers must copy the data before
    /// returning if they need it later.
    /// </summary>
    public unsafe byte* Data;
    public int Length;
    public int Width;
    public int Height;
    public int StreamId;
    /// <summary>
    /// PTS is kept as the decoder's raw timestamp, with no unit conversion.
    /// </summary>
    public long PTS;

    /// <summary>
    /// Initializes a new instance of the DecodedFrameEventArgs class.
    /// </summary>
    /// <param name="data">Pointer to decoded frame</param>
    /// <param name="length">Size of decoded frame data in bytes</param>
    /// <param name="width">Frame width</param>
    /// <param name="height">Frame height</param>
    /// <param name="streamId">ID of associated stream</param>
    /// <param name="pts">Presentation timestamp</param>
    public unsafe DecodedFrameEventArgs(byte* data, int length, int width, int height, int streamId, long pts)
    {
        this.Data = data;
        this.Length = length;
        this.Width = width;
        this.Height = height;
        this.StreamId = streamId;
        this.PTS = pts;
    }
}

/// <summary>
/// Event args representing data frames.
/// </summary>
public class DataFrameEventArgs : EventArgs
{
    /// <summary>
    /// Only the pointer and its length are stored, so the buffer must outlive the handler call.
    /// </summary>
    public IntPtr DataPtr;
    public int Length;

    public DataFrameEventArgs(IntPtr dataPtr, int length)
    {
        this.DataPtr = dataPtr;
        this.Length = length;
    }
}
