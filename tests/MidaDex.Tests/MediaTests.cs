/*
 * Checks the media codec wrappers end to end, using the ffmpeg tools on both sides. Encoder tests
 * build raw YUV or PCM input in memory and feed it to an encoder that writes into a MemoryStream.
 * Those bytes then go to a file, and ffprobe reads the stream fields back. Decoder tests build
 * their input with GDI+ or ffmpeg, subscribe to the decoder's frame events, and check the sizes,
 * counts and sample colours the callbacks captured. Each test instance gets its own temporary
 * folder, created in the constructor and removed with everything in it by Dispose.
 */
using System;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using UriDecoder_001;
using Xunit;

public class MediaTests : IDisposable
{
    private const int W = 176, H = 144;
    /// <summary>
    /// A fresh GUID per instance keeps tests apart, and xUnit makes one instance per test, so each
    /// test writes into its own folder.
    /// </summary>
    private readonly string dir = Path.Combine(Path.GetTempPath(), "MediaTests-" + Guid.NewGuid().ToString("N"));

    public MediaTests()
    {
        Directory.CreateDirectory(dir);
    }

    public void Dispose()
    {
        Directory.Delete(dir, true);
    }

    /// <summary>
    /// Runs a tool to completion and returns its standard output. Standard error is read to its end
    /// and dropped, and a non-zero exit code fails the calling test with the command line as the
    /// message.
    /// </summary>
    internal static string Run(string program, string arguments)
    {
        ProcessStartInfo info = new ProcessStartInfo(program, arguments) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
        using (Process process = Process.Start(info))
        {
            string output = process.StandardOutput.ReadToEnd();
            process.StandardError.ReadToEnd();
            process.WaitForExit();
            Assert.True(process.ExitCode == 0, program + " " + arguments + " failed");
            return output;
        }
    }

    private string Probe(byte[] flv, string entries)
    {
        string file = Path.Combine(dir, Guid.NewGuid().ToString("N") + ".flv");
        File.WriteAllBytes(file, flv);
        // -count_frames makes ffprobe decode the whole file so that nb_read_frames is filled. -of
        // default=nw=1 prints bare key=value lines, which the tests match with Assert.Contains,
        // for example "width=176".
        return Run("ffprobe", "-v error -count_frames -show_entries stream=" + entries + " -of default=nw=1 " + file);
    }

    private string MakeVideo(string name, int frames, string format)
    {
        string file = Path.Combine(dir, name);
        // Encodes ffmpeg's synthetic test pattern at W by H and 25 frames per second. -bf 0 asks
        // libx264 for no B-frames, and -f picks the container, raw h264 or mp4.
        Run("ffmpeg", $"-v error -f lavfi -i testsrc=size={W}x{H}:rate=25 -frames:v {frames} -c:v libx264 -bf 0 -f {format} {file}");
        return file;
    }

    [Fact]
    public void YuvFramesEncodeToFlvVideo()
    {
        // W*H*3/2 = 38016 bytes is one planar 4:2:0 frame. The first 25344 luma bytes form a
        // left-to-right ramp (i % 176 always fits in a byte), and the chroma bytes after them hold
        // the neutral value 128.
        byte[] frame = new byte[W * H * 3 / 2];
        for (int i = 0; i < frame.Length; i++)
        {
            frame[i] = (byte)(i < W * H ? i % W : 128);
        }
        MemoryStream output = new MemoryStream();
        using (YUV420pDecoder dec = new YUV420pDecoder(new[] { 1 }))
        {
            FLVVideoEncoder enc = new FLVVideoEncoder(dec, new Stream[] { output }, new VideoCodecConfig(W, H, 10, 30, 40));
            for (int i = 0; i < 12; i++)
            {
                // The same frame is queued twelve times, and ffprobe must read back exactly
                // twelve.
                dec.AddData(frame, 1, W, H);
            }
            enc.Dispose();
            // A second Dispose, as the using block makes here, frees nothing twice.
            dec.Dispose();
        }

        string probe = Probe(output.ToArray(), "codec_name,codec_type,width,height,nb_read_frames");
        Assert.Contains("codec_name=h264", probe);
        Assert.Contains("codec_type=video", probe);
        Assert.Contains("width=" + W, probe);
        Assert.Contains("height=" + H, probe);
        Assert.Contains("nb_read_frames=12", probe);
    }

    [Fact]
    public void PcmEncodesToFlvAudio()
    {
        // One second of 16-bit little-endian mono at 8000 Hz: 8000 samples of a 440 Hz sine with
        // amplitude 8000, low byte stored first.
        byte[] pcm = new byte[8000 * 2];
        for (int i = 0; i < 8000; i++)
        {
            short sample = (short)(8000 * Math.Sin(2 * Math.PI * 440 * i / 8000));
            pcm[2 * i] = (byte)sample;
            pcm[2 * i + 1] = (byte)(sample >> 8);
        }
        MemoryStream output = new MemoryStream();
        using (FLVAudioEncoder enc = new FLVAudioEncoder(new Stream[] { output }))
        {
            // In pieces of AudioWrapper's buffer size, which do not end on encoder frames.
            for (int offset = 0; offset < pcm.Length; offset += 2048)
            {
                // The 16000 bytes give seven full 2048-byte pieces and a last piece of 1664 bytes.
                byte[] piece = new byte[Math.Min(2048, pcm.Length - offset)];
                Array.Copy(pcm, offset, piece, 0, piece.Length);
                enc.EncodeAudio(piece, piece.Length);
            }
        }

        string probe = Probe(output.ToArray(), "codec_name,codec_type,sample_rate,channels,nb_read_frames");
        Assert.Contains("codec_name=aac", probe);
        Assert.Contains("codec_type=audio", probe);
        Assert.Contains("sample_rate=8000", probe);
        Assert.Contains("channels=1", probe);
        // Seven frames of 1024 samples, and the encoder's priming delay flushed by Dispose.
        Assert.Contains("nb_read_frames=8", probe);
    }

    /// <summary>
    /// Reads three bytes of the packed 24-bit frame at offset y*Stride + x*3, so any row padding in
    /// Stride is honoured. The bytes come back in blue, green, red order.
    /// </summary>
    private static byte[] Pixel(FrameEventArgs e, int x, int y)
    {
        byte[] bgr = new byte[3];
        Marshal.Copy(e.Data + y * e.Stride + x * 3, bgr, 0, 3);
        return bgr;
    }

    /// <summary>
    /// Lets each channel differ by up to 12 either way, which absorbs JPEG loss and colour
    /// conversion rounding.
    /// </summary>
    private static void AssertColor(byte[] expectedBgr, byte[] bgr)
    {
        for (int i = 0; i < 3; i++)
        {
            Assert.InRange(bgr[i], expectedBgr[i] - 12, expectedBgr[i] + 12);
        }
    }

    [Fact]
    public void JpegDecodesToItsPicture()
    {
        byte[] jpeg;
        using (Bitmap bitmap = new Bitmap(64, 48))
        {
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                g.FillRectangle(Brushes.Red, 0, 0, 32, 48);
                g.FillRectangle(Brushes.Blue, 32, 0, 32, 48);
            }
            MemoryStream ms = new MemoryStream();
            bitmap.Save(ms, ImageFormat.Jpeg);
            jpeg = ms.ToArray();
        }
        byte[] left = null, right = null;
        int width = 0, height = 0;
        using (JpegDecoder dec = new JpegDecoder(new[] { 1 }))
        {
            // Width, height and two sample pixels are captured inside the handler. Point (8, 24)
            // lies in the red half and (56, 24) in the blue half.
            dec.RGBFrameAvailable += (s, e) => { width = e.Width; height = e.Height; left = Pixel(e, 8, 24); right = Pixel(e, 56, 24); };
            dec.AddData(jpeg, 1, 40);
        }

        Assert.Equal(64, width);
        Assert.Equal(48, height);
        // Expected values are in blue, green, red order, so pure red is {0, 0, 255}.
        AssertColor(new byte[] { 0, 0, 255 }, left);
        AssertColor(new byte[] { 255, 0, 0 }, right);
    }

    [Fact]
    public void RgbFrameDecodesToYuvAndRgb()
    {
        // 24-bit rows, blue first: a green left half and a white right half.
        byte[] frame = new byte[W * H * 3];
        for (int i = 0; i < W * H; i++)
        {
            bool leftHalf = i % W < W / 2;
            frame[3 * i] = (byte)(leftHalf ? 0 : 255);
            frame[3 * i + 1] = 255;
            frame[3 * i + 2] = (byte)(leftHalf ? 0 : 255);
        }
        byte[] yuv = null, left = null, right = null;
        using (RGBDecoder dec = new RGBDecoder(new[] { 1 }))
        {
            dec.DecodedFrameAvailable += (s, e) => { unsafe { yuv = new byte[e.Length]; Marshal.Copy(new IntPtr(e.Data), yuv, 0, e.Length); } };
            dec.RGBFrameAvailable += (s, e) => { left = Pixel(e, 10, 10); right = Pixel(e, W - 10, H - 10); };
            // The decoder was built for stream 1 only, so data tagged as stream 2 raises no YUV
            // frame, as the next assert checks.
            dec.AddData(frame, 2, W, H);
            Assert.Null(yuv);
            dec.AddData(frame, 1, W, H);
        }

        // The buffer is a Y plane of W*H bytes followed by U and V planes of W*H/4 bytes each.
        Assert.Equal(W * H * 3 / 2, yuv.Length);
        // BT.601 luma of green and white, and the chroma of the top left (green) block.
        Assert.InRange(yuv[10 * W + 10], 140, 150);
        // Studio-range BT.601 puts green near 16 + 219*0.587 ≈ 145 and white at 235.
        Assert.InRange(yuv[10 * W + W - 10], 230, 240);
        // U starts at W*H = 25344 and V at 25344 + 6336 = 31680. For pure green, U ≈ 128 - 74 = 54
        // and V ≈ 128 - 94 = 34.
        Assert.InRange(yuv[W * H], 49, 59);
        Assert.InRange(yuv[W * H + W * H / 4], 29, 39);
        AssertColor(new byte[] { 0, 255, 0 }, left);
        AssertColor(new byte[] { 255, 255, 255 }, right);
    }

    [Fact]
    public void H264ChunksDecodeThroughBufferDecoder()
    {
        byte[] h264 = File.ReadAllBytes(MakeVideo("in.h264", 25, "h264"));
        int frames = 0, width = 0, height = 0;
        using (ManualResetEvent decoded = new ManualResetEvent(false))
        using (BufferDecoder dec = new BufferDecoder(2048))
        {
            // Ten of the 25 frames are enough. The event is set when the count reaches ten, and
            // the wait below allows ten seconds.
            dec.YUVFrameAvailable += (s, e) => { width = e.Width; height = e.Height; if (++frames == 10) decoded.Set(); };
            // 1500-byte chunks cut the stream at arbitrary byte offsets rather than at frame
            // boundaries.
            for (int offset = 0; offset < h264.Length; offset += 1500)
            {
                byte[] chunk = new byte[Math.Min(1500, h264.Length - offset)];
                Array.Copy(h264, offset, chunk, 0, chunk.Length);
                dec.AddData(chunk, 1);
            }
            Assert.True(decoded.WaitOne(TimeSpan.FromSeconds(10)), "decoded " + frames + " frames");
        }

        Assert.Equal(W, width);
        Assert.Equal(H, height);
    }

    [Fact]
    public void ChunkDecoderWithoutItsDecoderTakesNewStreamsAgain()
    {
        using (ChunkDecoder dec = new ChunkDecoder("no-such-decoder"))
        {
            // A decoder name that cannot be found makes asking for a stream throw. Afterwards, the
            // empty list must return within five seconds. It runs on a task so that a hang fails
            // the test instead of blocking the run.
            Assert.Throws<InvalidOperationException>(() => dec.SetStreams(new[] { 1 }));
            Assert.True(System.Threading.Tasks.Task.Run(() => dec.SetStreams(new int[0])).Wait(5000));
        }
    }

    [Fact]
    public void UriDecoderRaisesFramesUntilStopped()
    {
        // 250 frames at 25 per second give ten seconds of video, so frames are still arriving when
        // Stop is called.
        string file = MakeVideo("in.mp4", 250, "mp4");
        NameValueCollection options = new NameValueCollection();
        options.Add("rtsp_transport", "tcp");
        options.Add("probe_size", "1024");
        options.Add("connection_timeout", "10000");
        UriDecoder dec = new UriDecoder();
        int frames = 0, width = 0, height = 0;
        using (ManualResetEvent decoded = new ManualResetEvent(false))
        {
            // The count is bumped with Interlocked because the handler may run off the test
            // thread.
            dec.RGBFrameAvailable += (s, e) => { width = e.Width; height = e.Height; Interlocked.Increment(ref frames); decoded.Set(); };
            dec.Start(file, options);
            Assert.True(decoded.WaitOne(TimeSpan.FromSeconds(10)));
            dec.Stop();
        }
        // The count taken after Stop must not move during the next 200 ms, which shows no frame is
        // raised once Stop has returned.
        int stoppedAt = frames;
        Thread.Sleep(200);

        Assert.Equal(stoppedAt, frames);
        Assert.Equal(W, width);
        Assert.Equal(H, height);
        // Starting again on a file that does not exist must surface as InvalidOperationException.
        Assert.Throws<InvalidOperationException>(() => dec.Start(Path.Combine(dir, "missing.mp4"), options));
    }
}
