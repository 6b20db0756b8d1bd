/*
 * Tests the device proxy worker both as a whole and piece by piece. WorkerTestCamera is the
 * plug-in the worker loads, and WorkerTestProxy hosts the proxy's end of the net.tcp channel on a
 * free loopback port, keeping the bytes the worker sends for Probe to pass to ffprobe. The
 * whole-worker tests copy the worker into a fresh folder, rewrite its proxy address and run it
 * under mono. The other tests call the transcoder, audio parts, frame limiter, telemetry wrappers,
 * saved-file queue, video monitor and FPS logger in-process, through one hidden frmMain with its
 * own message loop.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.ServiceModel;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using DeviceProxyWorker;
using DeviceProxyWorker.RalroRo;
using MidaDex.Devices;
using Xunit;

/// <summary>
/// The plug-in of WorkerTests, loaded by the worker by file and type name: frames of its
/// CameraDataFormat while live, 25 a second or one every ExtraValue milliseconds, and a record of
/// the PTZ and audio calls it gets. It reports the last preset it saved as its PrefID.
/// </summary>
public class WorkerTestCamera : ICameraDataInfo, ITelemetryMove, ITelemetrySpeed, ITelemetryZoom, ITelemetryPresetSave, ITelemetryPresetGoTo, IAudioReceiveDataEvent, IDeviceRequiresPref
{
    public const int W = 176, H = 144;
    private readonly List<string> calls = new List<string>();
    /// <summary>
    /// Volatile, so the frame thread sees the false written by CameraStop.
    /// </summary>
    private volatile bool live;

    public ServerDetails Server { get; set; }
    public DeviceDataFormat CameraDataFormat { get; set; } = DeviceDataFormat.YUV420p;
    public Speed TelemetrySpeed { get; set; } = Speed.Fastest;
    /// <summary>
    /// Stays -1 until TelemetryPresetSave stores a preset number here.
    /// </summary>
    public int PrefID { get; private set; } = -1;
    public string PrefValue { get; set; }
    public bool AudioOn { get; private set; }
    public event EventHandler<DeviceDataEventArgs> CameraDataReceived;
    public event EventHandler<DeviceDataEventArgs> AudioDataReceived;

    public byte[] CameraDataGetStartCode() { return null; }

    public void CameraStartLive()
    {
        live = true;
        // An ExtraValue string that parses as an integer sets the gap between frames in
        // milliseconds; otherwise the gap is 40 ms, 25 frames a second. "550", for example, gives
        // under 2 frames a second.
        int interval = int.TryParse(Server?.ExtraValue as string, out int ms) ? ms : 40;
        new Thread(() =>
        {
            // 176 * 144 * 3 / 2 = 38016 bytes. Only the first 25344 luma bytes are written, with
            // the pattern shifted by one level per frame so that successive frames differ; the
            // rest stay zero.
            byte[] frame = new byte[W * H * 3 / 2];
            for (int n = 0; live; n++)
            {
                for (int i = 0; i < W * H; i++)
                {
                    frame[i] = (byte)(i % W + n);
                }
                // The same array is passed with every frame, labelled with the current
                // CameraDataFormat, on channel 1 and from offset 0.
                CameraDataReceived?.Invoke(this, new DeviceDataEventArgs(frame, CameraDataFormat, 1, 0, frame.Length, W, H));
                Thread.Sleep(interval);
            }
        }) { IsBackground = true }.Start();
    }

    /// <summary>
    /// The frame thread sees this after its current sleep and then ends.
    /// </summary>
    public void CameraStop() { live = false; }
    public void TelemetryMove(Direction direction) { Record("move " + direction); }
    public void TelemetryZoomTele() { Record("tele"); }
    public void TelemetryZoomWide() { Record("wide"); }
    public void TelemetryPresetSave(int presetNumber) { Record("save"); PrefID = presetNumber; }
    public void TelemetryPresetGoTo(int presetNumber) { Record("goto"); }
    public void AudioReceiveOn() { AudioOn = true; }
    public void AudioReceiveOff() { AudioOn = false; }

    private void Record(string call) { lock (calls) calls.Add(call); }
    /// <summary>
    /// Counts exact matches, such as "move Up" from Direction.Up.
    /// </summary>
    public int Count(string call) { lock (calls) return calls.Count(c => c == call); }
}

/// <summary>
/// The proxy's end of the worker channel, on its own loopback port: keeps what the worker sends.
/// </summary>
[ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple, UseSynchronizationContext = false)]
public class WorkerTestProxy : IProxyChannel, IDisposable
{
    private readonly ServiceHost host;
    private readonly MemoryStream video = new MemoryStream(), audio = new MemoryStream();
    /// <summary>
    /// The port is chosen when the object is built, and the service host opens on that address in
    /// the constructor.
    /// </summary>
    public readonly string Address = "net.tcp://127.0.0.1:" + WorkerTests.FreePort() + "/DeviceProxyIPC/ProxyChannel";
    public readonly ManualResetEvent Opened = new ManualResetEvent(false);
    public string SessionId, WorkerAddress;

    public static NetTcpBinding Binding()
    {
        // SecurityMode.None must match on both ends. The 16 MiB limits (16 << 20 = 16777216 bytes)
        // lift the binding's much smaller defaults so that large data messages are not rejected.
        NetTcpBinding binding = new NetTcpBinding(SecurityMode.None) { MaxReceivedMessageSize = 16 << 20, MaxBufferSize = 16 << 20 };
        binding.ReaderQuotas.MaxArrayLength = 16 << 20;
        return binding;
    }

    public WorkerTestProxy()
    {
        host = new ServiceHost(this);
        host.AddServiceEndpoint(typeof(IProxyChannel), Binding(), Address);
        host.Open();
    }

    public void OpenChannel()
    {
        // The worker sends its session id and callback address as message headers; Opened lets the
        // test go on once they are stored.
        var headers = OperationContext.Current.IncomingMessageHeaders;
        SessionId = headers.GetHeader<string>("SessionId", "");
        WorkerAddress = headers.GetHeader<string>("WorkerAddress", "");
        Opened.Set();
    }

    public void HeartBeat() { }

    public void DataAvailable(byte[] data, DataType dataType)
    {
        // With ConcurrencyMode.Multiple, calls can overlap, so each stream is locked; any type
        // other than Video is treated as audio.
        MemoryStream stream = dataType == DataType.Video ? video : audio;
        lock (stream) stream.Write(data, 0, data.Length);
    }

    public byte[] Received(DataType dataType)
    {
        MemoryStream stream = dataType == DataType.Video ? video : audio;
        // Returns a copy taken under the same lock, so a reader never sees a half-written message.
        lock (stream) return stream.ToArray();
    }

    /// <summary>
    /// Abort tears the host down at once, without waiting for open sessions as Close would.
    /// </summary>
    public void Dispose() { host.Abort(); }
}

public class WorkerTests : IDisposable
{
    private const int W = WorkerTestCamera.W, H = WorkerTestCamera.H;
    /// <summary>
    /// Created once, on first use, and shared by every test in the class.
    /// </summary>
    private static frmMain form;
    /// <summary>
    /// xUnit builds a new instance for each test, so each test gets its own folder, which Dispose
    /// deletes.
    /// </summary>
    private readonly string dir = Path.Combine(Path.GetTempPath(), "WorkerTests-" + Guid.NewGuid().ToString("N"));

    public WorkerTests()
    {
        Directory.CreateDirectory(dir);
    }

    public void Dispose()
    {
        Directory.Delete(dir, true);
    }

    public static int FreePort()
    {
        // Port 0 lets the system pick a free port; the listener is stopped so the caller can bind
        // that port.
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }

    /// <summary>
    /// A worker form with its window and message loop, as the wrappers call the device through it;
    /// it is not shown, so it does not reach for the proxy.
    /// </summary>
    private static frmMain Form
    {
        get
        {
            if (form == null)
            {
                using (ManualResetEvent ready = new ManualResetEvent(false))
                {
                    // The form gets its own STA thread. Reading Handle creates the window so calls
                    // can be marshalled to it, ready is set, and Application.Run then pumps
                    // messages on a background thread that does not keep the process alive.
                    Thread thread = new Thread(() =>
                    {
                        form = new frmMain();
                        // Its plug-in loader would answer the test process's assembly look-ups.
                        ((IDisposable)typeof(frmMain).GetField("dllLoader", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form)).Dispose();
                        IntPtr handle = form.Handle;
                        ready.Set();
                        Application.Run();
                    }) { IsBackground = true };
                    thread.SetApartmentState(ApartmentState.STA);
                    thread.Start();
                    ready.WaitOne();
                }
            }
            return form;
        }
    }

    /// <summary>
    /// Polls every 20 ms and returns false once the time limit is passed without the condition
    /// holding.
    /// </summary>
    private static bool WaitFor(Func<bool> condition, int seconds)
    {
        Stopwatch watch = Stopwatch.StartNew();
        while (!condition())
        {
            if (watch.Elapsed.TotalSeconds > seconds) return false;
            Thread.Sleep(20);
        }
        return true;
    }

    private string Probe(byte[] flv)
    {
        string file = Path.Combine(dir, Guid.NewGuid().ToString("N") + ".flv");
        File.WriteAllBytes(file, flv);
        // ffprobe counts the frames it decodes and prints one key=value line for each field,
        // without section wrappers.
        return MediaTests.Run("ffprobe", "-v error -count_frames -show_entries stream=codec_name,codec_type,width,height,sample_rate,nb_read_frames -of default=nw=1 " + file);
    }

    /// <summary>
    /// Starts the worker program from a folder of its own, with its shipped .config pointed at the
    /// given proxy address; its trace is collected.
    /// </summary>
    private Process StartWorker(string proxyAddress, StringBuilder trace, params string[] args)
    {
        // The folder is new for each test, so File.Copy never meets an existing file.
        string bin = AppDomain.CurrentDomain.BaseDirectory;
        foreach (string file in new[] { "DeviceProxyWorker.exe", "MidaDex.Devices.dll", "MidaDex.Types.dll", "MidaDex.Media.dll", "MidaDex.Media.dll.config" })
        {
            File.Copy(Path.Combine(bin, file), Path.Combine(dir, file));
        }
        string config = File.ReadAllText(Path.Combine(bin, "DeviceProxyWorker.exe.config"));
        // If the default proxy address were missing, Replace would silently leave the config
        // unchanged; this assertion makes that case fail.
        Assert.Contains("net.tcp://127.0.0.1:8002/DeviceProxyIPC/ProxyChannel", config);
        File.WriteAllText(Path.Combine(dir, "DeviceProxyWorker.exe.config"), config.Replace("net.tcp://127.0.0.1:8002/DeviceProxyIPC/ProxyChannel", proxyAddress));

        ProcessStartInfo info = new ProcessStartInfo("mono", Path.Combine(dir, "DeviceProxyWorker.exe") + " " + string.Join(" ", args))
        {
            UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true, WorkingDirectory = dir
        };
        Process process = new Process { StartInfo = info };
        // Output arrives on other threads, so the trace is locked; the null Data at the end of a
        // stream adds an empty line.
        process.OutputDataReceived += (s, e) => { lock (trace) trace.AppendLine(e.Data); };
        process.ErrorDataReceived += (s, e) => { lock (trace) trace.AppendLine(e.Data); };
        process.Start();
        process.BeginOutputReadLine();
        process.BeginErrorReadLine();
        return process;
    }

    [Fact]
    public void WorkerServesASessionOfTheProxy()
    {
        // The session id given on the command line must come back in the worker's OpenChannel
        // header.
        string sessionId = Guid.NewGuid().ToString();
        string plugin = typeof(WorkerTestCamera).Assembly.Location;
        StringBuilder trace = new StringBuilder();
        using (WorkerTestProxy proxy = new WorkerTestProxy())
        // Under Mono closing the channel to the proxy waits out its timeout, so the worker's own
        // clean-up watchdog ends it, here after 3 s.
        using (Process worker = StartWorker(proxy.Address, trace, "/sessionid:" + sessionId, "/dll:" + plugin, "/dlltype:WorkerTestCamera", "/WorkerCleanupTimeout:3"))
        {
            try
            {
                Assert.True(proxy.Opened.WaitOne(TimeSpan.FromSeconds(30)), trace.ToString());
                Assert.Equal(sessionId, proxy.SessionId);

                // The test calls the worker back at the address the worker announced in its
                // header.
                ChannelFactory<IProxyChannelCallback> factory = new ChannelFactory<IProxyChannelCallback>(WorkerTestProxy.Binding(), proxy.WorkerAddress);
                IProxyChannelCallback channel = factory.CreateChannel();
                channel.LoadDllAndType(plugin, "WorkerTestCamera");
                Assert.True(channel.ImplementsDeviceFunctionality("ICameraDataEvent"));
                Assert.False(channel.ImplementsDeviceFunctionality("IOutputOnOff"));

                // TelemetryPresetSave stores 3 as PrefID, which GetPrefId then reports.
                channel.PresetSave(3);
                Assert.Equal(3, channel.GetPrefId());

                // A camera of under 2 frames a second: each frame after the first goes to the
                // encoder 3 times.
                channel.SetServerDetails("", 0, "", "", "550");
                channel.CameraStartLive(new Size(W, H));
                Thread.Sleep(3000);
                using (Image snapshot = Image.FromStream(new MemoryStream(channel.CurrentCameraGetSnapshot())))
                {
                    Assert.Equal(new Size(W, H), snapshot.Size);
                }
                channel.CameraStop();
                string probe = Probe(proxy.Received(DataType.Video));
                Assert.Contains("width=" + W, probe);
                // Substring(15) skips the 15 characters of "nb_read_frames=".
                int frames = int.Parse(probe.Split('\n').First(l => l.StartsWith("nb_read_frames=")).Substring(15));
                Assert.InRange(frames, 10, 60);
                channel.CloseWorker();
                Assert.True(worker.WaitForExit(30000), trace.ToString());
                // The parameterless WaitForExit also waits for the redirected output events to
                // finish, so the trace is complete before it is checked.
                worker.WaitForExit();
            }
            finally
            {
                // If the worker is still running, for example after a failed assertion, it is
                // killed so the test leaves no process behind.
                if (!worker.HasExited) worker.Kill();
            }
        }

        Assert.Contains("Closing down the the worker process", trace.ToString());
    }

    [Fact]
    public void WorkerWithoutProxyClosesByItself()
    {
        StringBuilder trace = new StringBuilder();
        // No proxy listens on the free port and the plug-in file does not exist; the worker must
        // notice the failed heartbeat, exit within 40 s, and mask the pass option in its trace.
        using (Process worker = StartWorker("net.tcp://127.0.0.1:" + FreePort() + "/DeviceProxyIPC/ProxyChannel", trace,
            "/sessionid:" + Guid.NewGuid(), "/dll:none.dll", "/dlltype:None", "/user:admin", "/pass:secret7"))
        {
            bool exited = worker.WaitForExit(40000);
            if (!exited) worker.Kill();
            Assert.True(exited, trace.ToString());
            worker.WaitForExit();
        }

        string log = trace.ToString();
        Assert.Contains("Detected a heartbeat failure", log);
        Assert.Contains("Worker Process closed", log);
        Assert.Contains("pass=****", log);
        Assert.DoesNotContain("secret7", log);
    }

    public static IEnumerable<object[]> Formats()
    {
        // Each format becomes its own theory case.
        return new[] { DeviceDataFormat.YUV420p, DeviceDataFormat.RGB, DeviceDataFormat.Jpeg, DeviceDataFormat.H264 }.Select(f => new object[] { f });
    }

    /// <summary>
    /// For H264, ffmpeg encodes 25 test-pattern frames with no B-frames, and the stream is cut into
    /// 1500-byte pieces that ignore frame boundaries. The other formats get 12 navy frames with a
    /// yellow square that moves 10 pixels each frame.
    /// </summary>
    private IEnumerable<byte[]> Frames(DeviceDataFormat format)
    {
        if (format == DeviceDataFormat.H264)
        {
            string file = Path.Combine(dir, "in.h264");
            MediaTests.Run("ffmpeg", $"-v error -f lavfi -i testsrc=size={W}x{H}:rate=25 -frames:v 25 -c:v libx264 -bf 0 -f h264 {file}");
            byte[] h264 = File.ReadAllBytes(file);
            for (int offset = 0; offset < h264.Length; offset += 1500)
            {
                yield return h264.Skip(offset).Take(1500).ToArray();
            }
            yield break;
        }
        for (int n = 0; n < 12; n++)
        {
            using (Bitmap bitmap = new Bitmap(W, H, PixelFormat.Format24bppRgb))
            {
                using (Graphics g = Graphics.FromImage(bitmap))
                {
                    g.Clear(Color.Navy);
                    g.FillRectangle(Brushes.Yellow, n * 10, 20, 40, 40);
                }
                if (format == DeviceDataFormat.Jpeg)
                {
                    MemoryStream jpeg = new MemoryStream();
                    bitmap.Save(jpeg, ImageFormat.Jpeg);
                    yield return jpeg.ToArray();
                }
                else
                {
                    BitmapData data = bitmap.LockBits(new Rectangle(0, 0, W, H), ImageLockMode.ReadOnly, PixelFormat.Format24bppRgb);
                    byte[] rgb = new byte[W * H * 3];
                    for (int y = 0; y < H; y++)
                    {
                        // Rows are copied one at a time because Stride may be wider than W * 3.
                        // Format24bppRgb stores each pixel as blue, green, red.
                        System.Runtime.InteropServices.Marshal.Copy(data.Scan0 + y * data.Stride, rgb, y * W * 3, W * 3);
                    }
                    bitmap.UnlockBits(data);
                    if (format == DeviceDataFormat.RGB)
                    {
                        yield return rgb;
                        continue;
                    }
                    byte[] yuv = new byte[W * H * 3 / 2];
                    for (int i = 0; i < W * H; i++)
                    {
                        // Luma from the blue, green and red bytes, with weights 29, 150 and 77
                        // that sum to 256. Yellow (0, 255, 255) gives 57885 >> 8 = 226, and navy
                        // (128, 0, 0) gives 3712 >> 8 = 14.
                        yuv[i] = (byte)((rgb[3 * i] * 29 + rgb[3 * i + 1] * 150 + rgb[3 * i + 2] * 77) >> 8);
                    }
                    for (int i = W * H; i < yuv.Length; i++)
                    {
                        // Both chroma planes are set to 128, so these frames have no colour.
                        yuv[i] = 128;
                    }
                    yield return yuv;
                }
            }
        }
    }

    [Theory]
    [MemberData(nameof(Formats))]
    public void TranscoderSendsFramesToTheProxyAsFlv(DeviceDataFormat format)
    {
        using (WorkerTestProxy proxy = new WorkerTestProxy())
        {
            // The client's callback context is the shared form, as in the worker.
            ProxyChannelClient client = new ProxyChannelClient(new InstanceContext(Form), WorkerTestProxy.Binding(), new EndpointAddress(proxy.Address));
            WorkerTestCamera camera = new WorkerTestCamera { CameraDataFormat = format };
            try
            {
                // One decoder is created for the camera and one encoder for the frame size,
                // writing through the client to the proxy; each frame is then added on channel 1.
                VideoTranscoder.Instance.CreateDecoder(camera);
                VideoTranscoder.Instance.CreateEncoder(new Size(W, H), new MediaStreamVideo(client));
                foreach (byte[] frame in Frames(format))
                {
                    VideoTranscoder.Instance.AddData(camera, frame, 1, W, H);
                }
                // Past the FLV header and the stream's parameters.
                Assert.True(WaitFor(() => proxy.Received(DataType.Video).Length > 600, 10), format + " frames gave no video");
            }
            finally
            {
                // The transcoder is a single shared instance, so it is disposed even when an
                // assertion fails, before the client is aborted.
                VideoTranscoder.Instance.Dispose();
                client.Abort();
            }

            string probe = Probe(proxy.Received(DataType.Video));
            Assert.Contains("codec_type=video", probe);
            Assert.Contains("width=" + W, probe);
            Assert.Contains("height=" + H, probe);
            Assert.Empty(proxy.Received(DataType.Audio));
        }
    }

    [Fact]
    public void AudioWrapperEncodesBufferedPcmForTheProxy()
    {
        using (WorkerTestProxy proxy = new WorkerTestProxy())
        {
            ProxyChannelClient client = new ProxyChannelClient(new InstanceContext(Form), WorkerTestProxy.Binding(), new EndpointAddress(proxy.Address));
            WorkerTestCamera camera = new WorkerTestCamera();
            // StartRx must switch the camera's audio on, and StopRx must switch it off again.
            AudioWrapper.Instance.StartRx(1, camera, Form, new Stream[] { new MediaStreamAudio(client) }, "");
            Assert.True(camera.AudioOn);

            // 16 blocks of 1000 bytes, 500 samples each, with offsets n*500 so the sine runs on
            // across blocks: 16000 bytes, one second at 8 kHz.
            byte[] pcm = new byte[1000];
            for (int n = 0; n < 16; n++)
            {
                for (int i = 0; i < pcm.Length / 2; i++)
                {
                    short sample = (short)(8000 * Math.Sin(2 * Math.PI * 440 * (n * 500 + i) / 8000));
                    pcm[2 * i] = (byte)sample;
                    pcm[2 * i + 1] = (byte)(sample >> 8);
                }
                AudioWrapper.Instance.AudioRx(pcm);
            }
            AudioWrapper.Instance.StopRx(camera, Form);
            client.Abort();

            Assert.False(camera.AudioOn);
            string probe = Probe(proxy.Received(DataType.Audio));
            Assert.Contains("codec_type=audio", probe);
            Assert.Contains("sample_rate=8000", probe);
            Assert.Empty(proxy.Received(DataType.Video));
        }
    }

    [Fact]
    public void AudioBufferHandsOnWholeChunksAndKeepsTheRest()
    {
        List<byte[]> chunks = new List<byte[]>();
        // Chunks of 100 bytes. Writing 250 bytes hands on two chunks and keeps 50. Adding 60 more
        // makes 110, so the third chunk holds the old bytes 200 to 249 followed by 50 zeros, and
        // 10 bytes are left.
        using (AudioBuffer buffer = new AudioBuffer(100))
        {
            buffer.BufferReady += chunks.Add;
            buffer.Write(Enumerable.Range(0, 250).Select(i => (byte)i).ToArray());
            Assert.Equal(2, chunks.Count);
            Assert.Equal(50, buffer.Buffer.Length);

            buffer.Write(new byte[60]);
            Assert.Equal(3, chunks.Count);
            Assert.Equal(200, chunks[2][0]);
            Assert.Equal(0, chunks[2][50]);
            Assert.Equal(10, buffer.Buffer.Length);

            // A Flush from another thread waits until the Write that is handing on chunks is done.
            Thread flush = new Thread(buffer.Flush);
            buffer.BufferReady += c =>
            {
                if (chunks.Count > 5)
                    throw new InvalidOperationException("Write went on after the stream was emptied");
                if (flush.ThreadState == System.Threading.ThreadState.Unstarted)
                {
                    flush.Start();
                    flush.Join(200);
                }
            };
            // 10 + 190 = 200 bytes make chunks 4 and 5. Chunk 4 starts Flush, whose 200 ms Join
            // runs out because Flush must wait for the Write. Chunk 5 then passes as the fifth
            // chunk, and once Flush is done nothing is left buffered.
            buffer.Write(new byte[190]);
            flush.Join();
            Assert.Equal(5, chunks.Count);
            Assert.Equal(0, buffer.Buffer.Length);
        }
    }

    [Fact]
    public void FrameRateLimiterPassesImageFramesAtItsRate()
    {
        // At 10 frames a second, a JPEG input passes once per 100 ms: the first passes and an
        // immediate second is refused. H264 on input 2 passes, and a YUV frame passes on input 1
        // right after its refused JPEG. Inputs lists every input seen.
        FrameRateLimiter limiter = new FrameRateLimiter(new WorkerTestCamera(), 10);
        Assert.True(limiter.ReadyForNextFrame(1, DeviceDataFormat.Jpeg));
        Assert.False(limiter.ReadyForNextFrame(1, DeviceDataFormat.Jpeg));
        Assert.True(limiter.ReadyForNextFrame(2, DeviceDataFormat.H264));
        Assert.True(limiter.ReadyForNextFrame(1, DeviceDataFormat.YUV));
        Thread.Sleep(110);
        Assert.True(limiter.ReadyForNextFrame(1, DeviceDataFormat.Jpeg));
        Assert.False(limiter.ReadyForNextFrame(1, DeviceDataFormat.Jpeg));
        Assert.Equal(new[] { 1, 2 }, limiter.Inputs.OrderBy(i => i));
    }

    [Fact]
    public void SteppedTelemetryRepeatsAtTheSpeedUntilStopped()
    {
        WorkerTestCamera fast = new WorkerTestCamera { TelemetrySpeed = Speed.Fastest };
        WorkerTestCamera slow = new WorkerTestCamera { TelemetrySpeed = Speed.Slowest };
        // At the fastest speed the move is repeated while it is held, 3 to 7 times in 550 ms; at
        // the slowest speed the zoom is sent only once in that time.
        TelemetryMovementWrapper.Instance.Move(fast, Direction.Up, Form);
        TelemetryZoomWrapper.Instance.Zoom(slow, frmMain.ZoomAction.Tele, Form);
        Thread.Sleep(550);
        TelemetryMovementWrapper.Instance.Move(fast, Direction.None, Form);
        TelemetryZoomWrapper.Instance.Zoom(slow, frmMain.ZoomAction.Stop, Form);

        int moves = fast.Count("move Up");
        Assert.InRange(moves, 3, 7);
        Assert.Equal(1, slow.Count("tele"));
        Thread.Sleep(250);
        // No move may be sent once Direction.None has stopped the repeating.
        Assert.Equal(moves, fast.Count("move Up"));
    }

    [Fact]
    public void SavedFileQueueHandsOnFramesOneOffSidesOfFourAndDeletesTheFiles()
    {
        string small = Path.Combine(dir, "small.jpg"), odd = Path.Combine(dir, "odd.jpg");
        using (Bitmap bitmap = new Bitmap(30, 30)) bitmap.Save(small, ImageFormat.Jpeg);
        // Only the 103x99 picture on stream 2 is handed on, padded to 104x100, the next multiples
        // of 4; the 30x30 one raises no event, yet both files are deleted.
        using (Bitmap bitmap = new Bitmap(103, 99)) bitmap.Save(odd, ImageFormat.Jpeg);
        BlockingCollection<SaveFileReadyEventArgs> ready = new BlockingCollection<SaveFileReadyEventArgs>();
        using (SavedFileQueue queue = new SavedFileQueue())
        {
            queue.SaveFileReady += (s, e) => ready.Add(e);
            queue.SaveQueue.Enqueue(new SaveFileInfo(small, 1));
            queue.SaveQueue.Enqueue(new SaveFileInfo(odd, 2));

            Assert.True(ready.TryTake(out SaveFileReadyEventArgs frame, 5000));
            Assert.Equal(2, frame.StreamId);
            using (Image image = Image.FromStream(new MemoryStream(frame.Data)))
            {
                Assert.Equal(new Size(104, 100), image.Size);
            }
            Assert.True(WaitFor(() => !File.Exists(small) && !File.Exists(odd), 5));
            Assert.Empty(ready);
        }
    }

    [Fact]
    public void VideoDataMonitorReportsSilenceOnceUntilAFrameComes()
    {
        // The private time of the last frame is set through reflection to fake a feed that stopped
        // a minute ago.
        FieldInfo last = typeof(VideoDataMonitor).GetField("_lastFrameReceived", BindingFlags.NonPublic | BindingFlags.Instance);
        VideoDataMonitor monitor = new VideoDataMonitor { Interval = 10 };
        int lost = 0;
        monitor.VideoFeedLost += () => Interlocked.Increment(ref lost);
        monitor.Start();
        try
        {
            // As if the last frame came a minute ago.
            last.SetValue(monitor, DateTime.Now.AddMinutes(-1));
            Assert.True(WaitFor(() => lost == 1, 5));
            // 2.2 s more with no frame still leaves a single report; only Announce lets the next
            // silence be reported.
            Thread.Sleep(2200);
            Assert.Equal(1, lost);

            monitor.Announce();
            last.SetValue(monitor, DateTime.Now.AddMinutes(-1));
            Assert.True(WaitFor(() => lost == 2, 5));
        }
        finally
        {
            monitor.Stop();
        }
    }

    /// <summary>
    /// Keeps only the WriteLine messages, under a lock, because the logger writes them from its own
    /// thread.
    /// </summary>
    private class Lines : TraceListener
    {
        public readonly List<string> All = new List<string>();
        public override void Write(string message) { }
        public override void WriteLine(string message) { lock (All) All.Add(message); }
        public bool Has(string text) { lock (All) return All.Any(l => l.Contains(text)); }
        public string First(string text) { lock (All) return All.First(l => l.Contains(text)); }
    }

    [Fact]
    public void FpsLoggerLogsEachStreamsRates()
    {
        Lines lines = new Lines();
        FrameRateLimiter limiter = new FrameRateLimiter(new WorkerTestCamera(), 20);
        // Stream 7 gets 6 JPEG frames 30 ms apart through a limiter set to 20, one frame per 50
        // ms. The listener is added only afterwards, so it collects just the logger's lines.
        for (int i = 0; i < 6; i++)
        {
            limiter.ReadyForNextFrame(7, DeviceDataFormat.Jpeg);
            Thread.Sleep(30);
        }
        Trace.Listeners.Add(lines);
        // Form is touched first so that the worker form exists before its Settings are changed;
        // the setting is removed again in the finally block.
        Assert.NotNull(Form);
        frmMain.Settings["FPSLog"] = "true";
        try
        {
            FPSLogger.Instance.Start(limiter);
            Assert.True(WaitFor(() => lines.Has("(Stream #7 Limited FPS)"), 5));
            FPSLogger.Instance.Stop();
        }
        finally
        {
            frmMain.Settings.Remove("FPSLog");
            Trace.Listeners.Remove(lines);
        }

        // The rate is the number right after the last '-' on the line, up to the next space.
        double device = double.Parse(lines.First("(Stream #7 Device FPS)").Split('-').Last().Split(' ')[0]);
        double limited = double.Parse(lines.First("(Stream #7 Limited FPS)").Split('-').Last().Split(' ')[0]);
        // Frames come every 30 ms or so; the limiter lets one through every 50 ms at the most.
        Assert.InRange(device, 15, 50);
        // Frames about 30 ms apart give a device rate near 33, which the 20-frame limiter must
        // keep at least one below.
        Assert.InRange(limited, 8, device - 1);
    }
}
