/*
 * Declares the event signatures and a family of decoder interfaces. Every decoder offers
 * decoded-frame and RGB-frame events. Derived interfaces add ways to feed data (plain,
 * time-stamped, or with explicit width and height), to select streams, or to raise YUV, audio and
 * data frame events.
 */
using System.Collections.Generic;

#region Define Events 

public delegate void YUVFrameEventHandler(object sender, FrameEventArgs e);
public delegate void DecodedFrameEventHandler(object sender, DecodedFrameEventArgs e);
public delegate void DecodedAudioFrameEventHandler(object sender, DecodedAudioFrameEventArgs e);
public delegate void DataFrameEventHandler(object sender, DataFrameEventArgs e);
public delegate void RGBFrameEventHandler(object sender, FrameEventArgs e);


#endregion Define Events 

public interface IDecoder
{

    event DecodedFrameEventHandler DecodedFrameAvailable;
    event RGBFrameEventHandler RGBFrameAvailable;
}

public interface IDecoderDataInput : IDecoder
{
    void AddData(byte[] data, int streamId);
}

public interface IDecoderCallbackYUV: IDecoder
{
    event YUVFrameEventHandler YUVFrameAvailable;
}
public interface IDecoderDataInputWithTimeStamp: IDecoderDataInput
{
    void AddData(byte[] data, int streamId, double timeStamp);
}
public interface IDecoderDataInputDimensionsRequired: IDecoderDataInput
{
    void AddData(byte[] data, int streamId, int width, int height);
}
public interface IDecoderMultipleStreams: IDecoder
{
    /// <summary>
    /// YUV420pDecoder and YV12Decoder copy the array into a new Streams list, so a call replaces
    /// the previous selection instead of extending it.
    /// </summary>
    void SetStreams(int[] streams);
    List<int> Streams
    {
        get;
        set;
    }
}

public interface IDecoderCallbackAudio : IDecoder
{
    event DecodedAudioFrameEventHandler AudioFrameAvailable;
}

public interface IDecoderCallbackData : IDecoder
{
    event DataFrameEventHandler DataFrameAvailable;
}
