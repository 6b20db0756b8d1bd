/*
 * Converts a sequence of JPEG images, or System.Drawing images saved as JPEG, into an FLV output
 * file. Each image goes to a JpegDecoder, and an FLVVideoEncoder is built on that decoder and the
 * file stream. All input is tagged with stream id 1, the only stream the decoder is given. Dispose
 * tears down the encoder before the decoder.
 */
using System.IO;
using System;
using System.Collections.Generic;
using System.Drawing;

public class JpegFLVTranscoder : IDisposable
{

    #region Public Methods (3) 

    #region IDisposable Members
    protected virtual void Dispose(bool e)
    {
        if (e)
        {
            DoDispose();
        }
    }

    public void Dispose()
    {
        this.Dispose(true);
        GC.SuppressFinalize(this);
    }
    #endregion

    #endregion Public Methods 

    private JpegDecoder dec;
    private FLVVideoEncoder enc;
    private FileStream output;
    private bool paused;

    public JpegFLVTranscoder(string fileName, VideoCodecConfig encoderConfig)
    {
        FileStream outFile =null;
        List<Stream> streams = null;
        int[] videoStreams = null;

        // Create truncates an existing file, so no bytes from a longer existing file remain past the
        // new output's end.
        outFile = new FileStream(fileName, FileMode.Create, FileAccess.Write, FileShare.Read);

        streams = new List<Stream>();
        streams.Add(outFile);
        videoStreams = new int[1];
        videoStreams[0] = 1;
        // The decoder's only stream is 1, and both TranscodeImage overloads send data under id 1,
        // so the two values must match.
        dec = new JpegDecoder(videoStreams);
        enc = new FLVVideoEncoder(dec, streams, encoderConfig);

        this.output = outFile;
    }

    /// <summary>
    /// The encoder was built on the decoder, so it is disposed first. Nulling each field makes a
    /// repeated call skip both.
    /// </summary>
    private void DoDispose()
    {
        if (enc != null)
        {
            IDisposable encoder = enc;
            if (encoder != null)
            {
                encoder.Dispose();
            }
            enc = null;
        }
        if (dec != null)
        {
            IDisposable decoder = dec;
            if (decoder != null)
            {
                decoder.Dispose();
            }
            dec = null;
        }
    }

    public void TranscodeImage(byte[] imageData, double timeStamp)
    {
        dec.AddData(imageData, 1, timeStamp);
    }

    public void TranscodeImage(Image image, double timeStamp)
    {
        MemoryStream ms = null;
        byte[] bytes = null;

        // Encodes the image to JPEG in memory and passes it, with the same time stamp, through the
        // byte-array overload.
        ms = new MemoryStream();
        image.Save(ms, System.Drawing.Imaging.ImageFormat.Jpeg);
        bytes = ms.ToArray();

        TranscodeImage(bytes, timeStamp);
        if (ms != null)
        {
            IDisposable disposable = ms;
            if (disposable != null)
            {
                disposable.Dispose();
            }
        }

    }
}
