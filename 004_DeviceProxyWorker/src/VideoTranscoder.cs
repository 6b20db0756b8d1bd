/*
 * Holds the worker's single video pipeline: one decoder chosen from the device's data format, and
 * one FLV encoder built on that decoder that writes to output streams. Callers create the decoder
 * first, then the encoder, then push frames through AddData; CreateEncoder refuses to run without
 * a decoder. Replacing the decoder or encoder, changing stream ids and feeding data all share
 * syncRoot, so they cannot interleave. GetJpegFrameSnapshot briefly subscribes to the decoder's
 * RGB frame event to capture one frame as JPEG. Dispose releases the encoder before the decoder.
 */
using System;
using System.IO;
using System.Threading;
using MidaDex.Devices;
using System.Drawing;

namespace DeviceProxyWorker
{
    public sealed class VideoTranscoder : IDisposable
    {
        private static object singletonLock = new object();
        /// <summary>
        /// Volatile so the unlocked check in Instance sees a fully constructed object.
        /// </summary>
        private static volatile VideoTranscoder instance;

        private VideoTranscoder()
        {
        }

        public static VideoTranscoder Instance
        {
            get
            {
                if (instance == null)
                {
                    lock (singletonLock)
                    {
                        if (instance == null)
                        {
                            instance = new VideoTranscoder();
                        }
                    }
                }
                return instance;
            }
        }

        /// <summary>
        /// Both are replaced only under syncRoot and stay null until the matching Create method
        /// runs.
        /// </summary>
        IDecoder dec;
        FLVVideoEncoder enc;

        /// <summary>
        /// Used for a one time decode and capture of a live image stream.
        /// </summary>
        byte[] jpegSnapshot;

        /// <summary>
        /// Signalled by dec_RGBFrameAvailable after it fills jpegSnapshot; GetJpegFrameSnapshot
        /// waits on it.
        /// </summary>
        AutoResetEvent saveImageEvent = new AutoResetEvent(false);

        // used so that different threads can be synchronized.
        private object syncRoot = new object();
        
        public bool IsMultistreamDecoder
        {
            get
            {
                if (dec == null)
                {
                    throw new ArgumentNullException("Video Decoder has not been created.");
                }
                // True only when the current decoder implements IDecoderMultipleStreams; reading
                // it before CreateDecoder throws.
                return dec is IDecoderMultipleStreams;
            }
        }

        /// <summary>
        /// A decoder that does not implement IDecoderMultipleStreams has the one stream.
        /// </summary>
        public int StreamCount
        {
            get
            {
                if (dec == null)
                {
                    throw new ArgumentNullException("Video Decoder has not been created.");
                }
                if (dec is IDecoderMultipleStreams)
                {
                    // AddData compares this count against the device's number of cameras to decide
                    // whether a frame can be passed on.
                    return (dec as IDecoderMultipleStreams).Streams.Count;
                }
                else
                {
                    return 1;
                }
            }
        }
        
        public void CreateDecoder(IDevice device)
        {
            lock (syncRoot)
            {
                // Releases the previous decoder before a new one is chosen; a decoder that is not
                // IDisposable is simply replaced.
                if (dec is IDisposable)
                {
                    ((IDisposable)dec).Dispose();
                }

                ICameraDataEvent dataEventIntegration = device as ICameraDataEvent;
                ICameraDataInfo dataInfo = device as ICameraDataInfo;

                // Devices that raise camera data events must also report CameraDataFormat,
                // otherwise this throws instead of picking a decoder.
                if (dataEventIntegration != null)
                {
                    if (dataInfo != null)
                    {
                        // we will decide what decoder to use based off the camera data format.
                        switch (dataInfo.CameraDataFormat)
                        {
                            case DeviceDataFormat.H264:
                            case DeviceDataFormat.MPEG4:
                                // H264 and MPEG4 share the BufferDecoder type; each raw pixel
                                // format gets its own decoder.
                                dec = new BufferDecoder(2048);
                                break;
                            case DeviceDataFormat.Jpeg:
                                dec = new JpegDecoder();
                                break;
                            case DeviceDataFormat.RGB:
                                dec = new RGBDecoder();
                                break;
                            case DeviceDataFormat.YUV420p:
                                dec = new YUV420pDecoder();
                                break;
                            case DeviceDataFormat.YV12:
                                dec = new YV12Decoder();
                                break;
                            default:
                                // Any other format throws, so the log line below is never written
                                // for it.
                                throw new InvalidOperationException(string.Format("Error. Unsupported video input format: {0}", dataInfo.CameraDataFormat.ToString()));
                        }
                        WorkerTrace.Log(string.Format("Creating a specific decoder using format: {0}", dataInfo.CameraDataFormat.ToString()));
                    }
                    else
                    {
                        // by design, we require the data format for direct output streaming.
                        throw new InvalidOperationException("Device integration MUST specify a CameraDataFormat for direct data streaming.");
                    }
                }
                else
                {
                    // we will assume the device integration is old and has encoded the jpeg frame with a timestamp
                    //  and is using the old Save method. We will create a JPEG decoder for this frame type.
                    WorkerTrace.Log("Creating a default JPEG decoder for legacy (manual) save decoding.");
                    // A device with no data-event interface always gets a JPEG decoder, whatever
                    // else it implements.
                    dec = new JpegDecoder();
                }
            }
        }
        
        public void CloseDecoder()
        {
            lock (syncRoot)
            {
                if (dec is IDisposable)
                {
                    ((IDisposable)dec).Dispose();
                }
                dec = null;
            }
        }
        public void CloseEncoder()
        {
            lock (syncRoot)
            {
                if (enc != null)
                {
                    enc.Dispose();
                    enc = null;
                }
            }
        }
        public void CreateEncoder(Size outputResolution, params Stream[] outputStreams)
        {
            lock (syncRoot)
            {
                // The encoder is built on the decoder instance, which is why the decoder has to
                // exist first.
                if (dec == null)
                {
                    throw new NullReferenceException("Video Decoder must be created before the Video Encoder.");
                }

                // Any existing encoder is disposed first, so each call leaves exactly one encoder.
                if (enc != null)
                {
                    enc.Dispose();
                    enc = null;
                }

                // Default Values

                int gopSize = 10;
                int minQuality = 30;
                int maxQuality = 40;

                try
                {
                    /// setting resolution

                    string resolutionSetting = frmMain.Settings["Resolution"];
                    // The Resolution setting overrides the size passed in: "640x480" or "640X480"
                    // gives 640 by 480. Size is a struct, so only the local copy changes. An empty
                    // setting keeps the caller's size. A value that fails, such as "640" with no
                    // second part or "640xabc", drops into the catch and gives 320 by 288.
                    if (!string.IsNullOrEmpty(resolutionSetting))
                    {
                        string[] dimensions = resolutionSetting.Split(new char[] { 'x', 'X' }, StringSplitOptions.RemoveEmptyEntries);
                        outputResolution.Width = int.Parse(dimensions[0]);
                        outputResolution.Height = int.Parse(dimensions[1]);
                    }
                }
                catch 
                {
                    //defaults
                    outputResolution.Width = 320;
                    outputResolution.Height = 288;
                }

                try
                {
                    /// setting gopsize directly
                    string gopSizeSetting = frmMain.Settings["GopSize"];
                    if (!string.IsNullOrEmpty(gopSizeSetting))
                    {
                        gopSize = int.Parse(gopSizeSetting);
                        // A GopSize below 1 is raised to 1, and an unparsable one also gives 1;
                        // with no setting it stays 10.
                        if (gopSize < 1)
                        {
                            gopSize = 1;
                        }
                    }
                }
                catch
                {
                    //reset - I-frame only
                    gopSize = 1;
                }

                try
                {
                    //setgin Quality directly
                    string minQualitySetting = frmMain.Settings["QualityMin"];
                    string maxQualitySetting = frmMain.Settings["QualityMax"];

                    // If either quality setting fails to parse, both return to 30 and 40. For
                    // example, QualityMin "25" with QualityMax "x" gives 30 and 40, not 25 and 40.
                    if (!string.IsNullOrEmpty(minQualitySetting))
                    {
                        minQuality = int.Parse(minQualitySetting);
                    }

                    if (!string.IsNullOrEmpty(maxQualitySetting))
                    {
                        maxQuality = int.Parse(maxQualitySetting);
                    }
                }
                catch
                {
                    // back to default
                    minQuality = 30;
                    maxQuality = 40;
                }

                VideoCodecConfig videoCodecConfig = new VideoCodecConfig(outputResolution.Width, outputResolution.Height, gopSize, minQuality, maxQuality);
                enc = new FLVVideoEncoder(dec, outputStreams, videoCodecConfig);
            }
        }

        public void SetSingleStreamMode()
        {
            // this method is called by the native device integrations.  If they are not using the decoder, the call is ignored.
            // Lock so that callbacks cannot occur until after we have modified the streamids.
            lock (syncRoot)
            {
                IDecoderMultipleStreams multiDec = dec as IDecoderMultipleStreams;
                if (multiDec != null) // only attempt to set that a decoder has been created.
                {
                    multiDec.SetStreams(new int[] { 1 }); // 1 is the single-stream id we are using.  We can allow the single stream to have different ids
                }                       //  but this implementation is simpler and typically you will have one video feed per source.
            }
        }

        public void SetMultiStreamMode(int[] streams)
        {
            // this method is called by the native multi-camera device integrations.  If they are not using the decoder, the call is ignored.
            // Lock so that callbacks cannot occur until after we have modified the streamids.
            lock (syncRoot)
            {
                IDecoderMultipleStreams multiDec = dec as IDecoderMultipleStreams;
                if (multiDec != null) // only attempt to set that a decoder has been created.
                {
                    // Holding syncRoot means AddData cannot pass data while stream ids change.
                    // AddData itself calls this while already holding the lock, which the
                    // re-entrant lock statement allows.
                    multiDec.SetStreams(streams);
                }
            }
        }

        public byte[] GetJpegFrameSnapshot()
        {
            // Runs without syncRoot, so the wait below does not block AddData or the other locked
            // members.
            if (dec == null)
            {
                throw new ArgumentNullException("Video Decoder has not been created.");
            }
            IDecoder snapshotDec = dec;
            snapshotDec.RGBFrameAvailable += new RGBFrameEventHandler(dec_RGBFrameAvailable);
            // Waits up to 5 s for one frame. On timeout it detaches the handler, resets the event
            // in case a frame arrived in between, and throws.
            if (!saveImageEvent.WaitOne(TimeSpan.FromSeconds(5), false))
            {
                snapshotDec.RGBFrameAvailable -= dec_RGBFrameAvailable;
                saveImageEvent.Reset();
                jpegSnapshot = null;
                throw new InvalidOperationException("Could not grab a frame from the current live feed.");
            }
            byte[] buffer = jpegSnapshot;
            // Cleared after reading, so a later call cannot return this image again.
            jpegSnapshot = null;
            return buffer;
        }

        void dec_RGBFrameAvailable(object sender, FrameEventArgs e)
        {
            // Turns the raw RGB frame into a 24-bit bitmap and encodes it as JPEG in memory. It
            // then detaches itself, so only one frame is captured per request.
            using (Bitmap bmp = WindowsUI.Bitmap24(e.Data, e.Width, e.Height, e.Stride))
            {
                using (MemoryStream stream = new MemoryStream())
                {
                    bmp.Save(stream, System.Drawing.Imaging.ImageFormat.Jpeg);
                    jpegSnapshot = stream.ToArray();
                    dec.RGBFrameAvailable -= dec_RGBFrameAvailable;
                    saveImageEvent.Set();
                }
            }
        }

        public void AddData(IDevice device, byte[] data, int streamId)
        {
            lock (syncRoot)
            {
                if (dec == null)
                {
                    throw new ArgumentNullException("Video Decoder has not been created.");
                }
                IDecoderDataInput inputDec = dec as IDecoderDataInput;
                if (inputDec == null)
                {
                    throw new InvalidOperationException("Current decoder type does not support manual data entry.");
                }
                ICameraMultiple multipleCam = device as ICameraMultiple;
                // With no camera list, an empty list or a single-stream decoder, any streamId
                // given is replaced by 1, the id that SetSingleStreamMode uses.
                if (multipleCam == null || multipleCam.CameraNumbers == null || multipleCam.CameraNumbers.Length == 0 || StreamCount == 1)
                {
                    // If we don't have camera numbers, single stream is set to 1
                    streamId = 1;
                }
                int streamCount = 1;
                if (multipleCam != null && multipleCam.CameraNumbers != null)
                {
                    streamCount = multipleCam.CameraNumbers.Length;
                }
                // Data is passed on only when the decoder has one stream or as many streams as the
                // device has cameras. For example, a device with cameras {1,2,3,4} and a 4-stream
                // decoder passes the frame under its id. With a 2-stream decoder, the frame is
                // dropped and the decoder is reset to the four camera ids.
                if (StreamCount == 1 || StreamCount == streamCount) // if an individual stream or the full number of our multi cams as streams
                {
                    inputDec.AddData(data, streamId);
                }
                else if (multipleCam != null && multipleCam.CameraNumbers != null)
                {
                    //transient stream issue where the device is known to have multiple cameras
                    WorkerTrace.Log($"[STREAMS] - Invalid stream count detected! {StreamCount} stream(s) found when there should be {multipleCam.CameraNumbers.Length}. Re-setting stream mode.");
                    SetMultiStreamMode(multipleCam.CameraNumbers);
                }
                else
                {
                    // Reached when the device has no camera list but the decoder holds other than
                    // one stream; the frame is dropped and the decoder goes back to stream 1.
                    WorkerTrace.Log($"[STREAMS] - Invalid stream count detected! {StreamCount} stream(s) found when there should be 1. Re-setting stream mode.");
                    SetSingleStreamMode();
                }
            }
        }

        /// <summary>
        /// Applies the same stream checks as the other overload, but decoders implementing
        /// IDecoderDataInputDimensionsRequired also receive the frame size.
        /// </summary>
        public void AddData(IDevice device, byte[] data, int streamId, int width, int height)
        {
            lock (syncRoot)
            {
                if (dec == null)
                {
                    throw new ArgumentNullException("Video Decoder has not been created.");
                }
                IDecoderDataInput inputDec = dec as IDecoderDataInput;
                if (inputDec == null)
                {
                    throw new InvalidOperationException("Current decoder type does not support manual data entry.");
                }
                ICameraMultiple multipleCam = device as ICameraMultiple;
                if (multipleCam == null || multipleCam.CameraNumbers == null || multipleCam.CameraNumbers.Length == 0 || StreamCount == 1)
                {
                    // If we don't have camera numbers, single stream is set to 1
                    streamId = 1;
                }
                IDecoderDataInputDimensionsRequired dimensionalDec = dec as IDecoderDataInputDimensionsRequired;
                // Throws only when both width and height are zero or negative; for example, 640 by
                // 0 passes this check.
                if (dimensionalDec != null && width <= 0 && height <= 0)
                {
                    throw new InvalidOperationException("Current decoder type requires the frame width and height to be passed as an argument.");
                }
                int streamCount = 1;
                if (multipleCam != null && multipleCam.CameraNumbers != null)
                {
                    streamCount = multipleCam.CameraNumbers.Length;
                }
                if (StreamCount == 1 || StreamCount == streamCount) // if an individual stream or the full number of our multi cams as streams
                {
                    // A dimension-aware decoder takes precedence; otherwise the plain input path
                    // is used, and inputDec was already checked as non-null above.
                    if (dimensionalDec != null)
                    {
                        dimensionalDec.AddData(data, streamId, width, height);
                    }
                    else if (inputDec != null)
                    {
                        inputDec.AddData(data, streamId);
                    }
                }
                else if (multipleCam != null && multipleCam.CameraNumbers != null)
                {
                    //transient stream issue where the device is known to have multiple cameras
                    WorkerTrace.Log($"[STREAMS] - Invalid stream count detected! {StreamCount} stream(s) found when there should be {multipleCam.CameraNumbers.Length}. Re-setting stream mode.");
                    SetMultiStreamMode(multipleCam.CameraNumbers);
                }
                else
                {
                    WorkerTrace.Log($"[STREAMS] - Invalid stream count detected! {StreamCount} stream(s) found when there should be 1. Re-setting stream mode.");
                    SetSingleStreamMode();
                }
            }
        }

        public void Dispose()
        {
            lock (syncRoot)
            {
                // The encoder goes first, and each part has its own try, so a failure disposing
                // one is logged and the other is still released.
                try
                {
                    if (enc != null)
                    {
                        enc.Dispose();
                        enc = null;
                    }
                }
                catch (Exception ex)
                {
                    WorkerTrace.Log(ex);
                }
                try
                {
                    if (dec != null)
                    {
                        if (dec is IDisposable)
                        {
                            ((IDisposable)dec).Dispose();
                        }
                        dec = null;
                    }
                }
                catch (Exception ex)
                {
                    WorkerTrace.Log(ex);
                }
            }
        }
    }
}
