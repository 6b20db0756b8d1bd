/*
 * Drives the shared proxy service of ProxyFixture as a client would and checks the media that
 * reaches viewers. Each Call opens a fresh WCF channel to the CommandHandler with a
 * ProxyClientVersion header. Video and audio are then fetched from the service's RTMP port with
 * ffmpeg and checked as raw frames, pixel colours or byte counts. Three small device classes here
 * are loaded by the service's worker from this test assembly. TalkTestDevice writes talk-back
 * audio and notifications to files, TalkTestSpeaker leaves audio to the worker, and
 * PushedTestCamera relies on video pushed over TCP. The last tests work on raw sockets and on the
 * RTMP reader and dispatch queue directly.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using MidaDex.Devices;
using MidaDex.MediaServer.Rtmp;
using MidaDex.Proxy;
using MidaDex.Proxy.RalroRoCommander;
using Xunit;

/// <summary>
/// A device loaded by the service's worker from the test assembly: it appends the talk-back audio
/// it is given to the file that its ExtraValue names, and writes the notification it gets to that
/// file with ".txt" added.
/// </summary>
public class TalkTestDevice : IAudioTransmitData, INotifyMessage
{
    public ServerDetails Server { get; set; }
    public void AudioTransmitOn() { }
    public void AudioTransmitOff() { }

    /// <summary>
    /// Opens in Append mode on each call, so chunks given one after another pile up in order.
    /// ExtraValue holds the file path passed as extraValue in TalkSession.
    /// </summary>
    public void AudioTransmit(byte[] audioData)
    {
        using (var file = new FileStream((string)Server.ExtraValue, FileMode.Append))
            file.Write(audioData, 0, audioData.Length);
    }

    public bool SendMessage(NotificationMessage message)
    {
        // Overwrites any earlier message. Returning true is what SendMessageReachesTheDevice
        // asserts on.
        File.WriteAllText(Server.ExtraValue + ".txt", message.Message.Subject + ": " + message.Message.Content);
        return true;
    }
}

/// <summary>A device that only switches talk-back on and off: the worker plays the audio itself.</summary>
public class TalkTestSpeaker : IAudioTransmit
{
    /// <summary>
    /// Has no AudioTransmit(byte[]), so the talk-back test with this type expects the service to
    /// play the audio itself.
    /// </summary>
    public ServerDetails Server { get; set; }
    public void AudioTransmitOn() { }
    public void AudioTransmitOff() { }
}

/// <summary>A camera with no frames of its own: its video is pushed to the service over TCP.</summary>
public class PushedTestCamera : ICameraMultipleNumbers, ICameraSave
{
    /// <summary>
    /// Every member is empty; the test using this type pushes an FLV stream over TCP instead.
    /// </summary>
    public ServerDetails Server { get; set; }
    public int CameraNumber { get; set; }
    public void CameraSaveImage(string fileName) { }
    public void CameraStartLive() { }
    public void CameraStop() { }
}

/// <summary>
/// The device's media through the proxy service to its viewers: a SOAP client of the service (an API
/// tester, as the ProxyClientVersion header says) drives a session, and Debian's ffmpeg plays
/// "video:{clientGuid}" or "audio:{clientGuid}" of the application RTMPServerConnection accepts on the
/// service's RTMP port, as a Flash player would.
/// </summary>
[Collection("Proxy service")]
public class ProxyMediaTests : IClassFixture<RtspCameraFixture>
{


    /// <summary>
    /// ProxyFixture is not a class fixture here, so xUnit supplies it from the "Proxy service"
    /// collection, shared with that collection's other classes.
    /// </summary>
    readonly ProxyFixture fixture;
    readonly RtspCameraFixture camera;

    public ProxyMediaTests(ProxyFixture fixture, RtspCameraFixture camera)
    {
        this.fixture = fixture;
        this.camera = camera;
    }

    T Call<T>(Func<ICommandHandler, T> call)
    {
        // A new connection for each call: the service may close one that waited.
        var binding = new CustomBinding(new BasicHttpBinding());
        // With keep-alive off, each call goes out on a new HTTP connection.
        binding.Elements.Find<HttpTransportBindingElement>().KeepAliveEnabled = false;
        var factory = new ChannelFactory<ICommandHandler>(binding, "http://127.0.0.1:" + fixture.Service.HttpPort + "/CommandHandler");
        ICommandHandler channel = factory.CreateChannel();
        try
        {
            using (new OperationContextScope((IContextChannel)channel))
            {
                // The header is added inside the OperationContextScope so it goes out with this
                // call only; its namespace is empty and its value "API 1.0".
                OperationContext.Current.OutgoingMessageHeaders.Add(MessageHeader.CreateHeader("ProxyClientVersion", "", "API 1.0"));
                return call(channel);
            }
        }
        finally
        {
            // Abort in finally tears the factory down even after a fault, where Close could throw
            // on a faulted channel.
            factory.Abort();
        }
    }

    void Call(Action<ICommandHandler> call)
    {
        // Wraps a void call in the generic one so both share the same channel set-up.
        Call<object>(c => { call(c); return null; });
    }

    string StreamCamSession()
    {
        // An EndUser session of the stream camera. The URL template uses Host, Port and Input1
        // placeholders, while extraValue is left empty.
        return Call(c => c.CreateSessionEx2("DevStreamGeneric.dll", "DevStreamGeneric.StreamCam", "127.0.0.1", camera.Port, "", "", "", "",
            new SessionSettings { ClientUsage = ClientUsageType.EndUser }, "rtsp://{Host}:{Port}/camera{Input1}"));
    }

    string DeviceSession(string dll, string type, int port, string password)
    {
        return Call(c => c.CreateSessionEx2(dll, type, "127.0.0.1", port, "admin", password, "", "",
            new SessionSettings { ClientUsage = ClientUsageType.EndUser }, ""));
    }

    string SpectrumSession()
    {
        return DeviceSession("DevDwSpectrum.dll", "DevDwSpectrum.DwSpectrum", fixture.Spectrum.Port, "admin123");
    }

    /// <summary>Runs ffmpeg and gives what it wrote to its standard output.</summary>
    static byte[] Ffmpeg(string arguments, int seconds = 30)
    {
        // Both output streams are redirected. Standard error is drained by an empty handler, and
        // standard output is copied asynchronously before waiting, so neither pipe can fill up and
        // stall ffmpeg.
        var ffmpeg = Process.Start(new ProcessStartInfo("ffmpeg", "-v error -nostdin " + arguments)
        {
            UseShellExecute = false,
            RedirectStandardOutput = true,
            RedirectStandardError = true
        });
        ffmpeg.ErrorDataReceived += (s, e) => { };
        ffmpeg.BeginErrorReadLine();
        var output = new MemoryStream();
        var copy = ffmpeg.StandardOutput.BaseStream.CopyToAsync(output);
        // A process still running after the time limit is killed. Whatever it wrote so far is
        // still returned, possibly nothing.
        if (!ffmpeg.WaitForExit(seconds * 1000))
            ffmpeg.Kill();
        // Gives the copy up to five seconds to take in the last bytes after the exit.
        copy.Wait(5000);
        return output.ToArray();
    }

    /// <summary>The application name that RTMPServerConnection accepts, from its case label in the source.</summary>
    internal static string Application()
    {
        // Reads RTMPServerConnection.cs under ProxyService.Root() and takes the first case label
        // ending in DEVICECONTROLLER, so the test follows the name the server code accepts.
        string source = File.ReadAllText(Path.Combine(ProxyService.Root(), "018_MidaDex", "src", "MediaServer", "Rtmp", "RTMPServerConnection.cs"));
        return System.Text.RegularExpressions.Regex.Match(source, "case \"(\\w+DEVICECONTROLLER)\"").Groups[1].Value;
    }

    string Rtmp(string stream)
    {
        return "rtmp://127.0.0.1:" + fixture.Service.RtmpPort + "/" + Application() + "/" + stream;
    }

    /// <summary>
    /// The second frame that an RTMP viewer of the session's video decodes; the video has the size
    /// given.
    /// </summary>
    byte[] Frame(string session, int width, int height, string pixelFormat = "rgb24", int bytesPerPixel = 3)
    {
        // Two frames as raw pixels to standard output. For 320x240 rgb24 one frame is 230400
        // bytes, so exactly 460800 must arrive, and the first frame is skipped.
        byte[] frames = Ffmpeg("-i " + Rtmp("video:" + session) + " -frames:v 2 -f rawvideo -pix_fmt " + pixelFormat + " -");
        int size = width * height * bytesPerPixel;
        Assert.Equal(2 * size, frames.Length);
        return frames.Skip(size).ToArray();
    }

    static Color Pixel(byte[] rgb, int width, int x, int y)
    {
        // Three bytes per pixel, row by row: pixel (68, 60) of a 320-wide frame starts at
        // (60*320+68)*3 = 57804. Only valid for rgb24 frames.
        int i = (y * width + x) * 3;
        return Color.FromArgb(rgb[i], rgb[i + 1], rgb[i + 2]);
    }

    string WorkerState(string session)
    {
        string controller = fixture.Service.ControllerOf(session);
        // Returns the text between the first WorkerState tags of the session's controller.
        int start = controller.IndexOf("<WorkerState>") + "<WorkerState>".Length;
        return controller.Substring(start, controller.IndexOf("</WorkerState>") - start);
    }

    [Fact]
    public void LiveVideoOfTheCameraPlaysToAnRtmpViewer()
    {
        string session = StreamCamSession();
        Call(c => c.SetCameraNumber(session, 1, null, -1, new[] { "Resolution=320x240" }));
        Call(c => c.CameraStartLive(session, null, -1, new[] { "Resolution=320x240" }));

        byte[] frame = Frame(session, 320, 240);

        // The stand-in's colour bars: yellow second, blue last.
        Color yellow = Pixel(frame, 320, 68, 60), blue = Pixel(frame, 320, 300, 60);
        // The thresholds leave room for video compression: yellow needs high red and green with
        // low blue.
        Assert.True(yellow.R > 150 && yellow.G > 150 && yellow.B < 100, yellow.ToString());
        Assert.True(blue.B > 150 && blue.R < 100 && blue.G < 100, blue.ToString());

        // A session whose extra value is left out sets its camera as well.
        string bare = Call(c => c.CreateSessionEx2("DevStreamGeneric.dll", "DevStreamGeneric.StreamCam", "127.0.0.1", camera.Port, "", "", null, "",
            new SessionSettings { ClientUsage = ClientUsageType.EndUser }, "rtsp://{Host}:{Port}/camera{Input1}"));
        Call(c => c.SetCameraNumber(bare, 1, null, -1, new[] { "Resolution=320x240" }));
        fixture.Service.DestroyWorkerOf(bare);
        fixture.Service.DestroyWorkerOf(session);
    }

    [Fact]
    public void CameraStartLiveIsRefusedUntilCameraAndQualityAreSet()
    {
        string session = SpectrumSession();

        // The first start is refused with neither the camera number nor the quality set.
        Assert.ThrowsAny<FaultException>(() => Call(c => c.CameraStartLive(session, null, -1, new string[0])));
        Call(c => c.SetCameraNumber(session, 1, null, -1, new string[0]));
        // A second refusal follows with only the camera number set. Once the quality is set too,
        // the start succeeds.
        Assert.ThrowsAny<FaultException>(() => Call(c => c.CameraStartLive(session, null, -1, new string[0])));
        Call(c => c.SetCameraQuality(session, Quality.Low));
        Call(c => c.CameraStartLive(session, null, -1, new string[0]));

        Assert.Contains("CameraLive", WorkerState(session));
        fixture.Service.DestroyWorkerOf(session);
    }

    [Fact]
    public void TwoViewersOfOneCameraShareOneWorkerUntilCameraStop()
    {
        // Two sessions of the same camera, each set to camera 1 and started live below.
        string first = StreamCamSession(), second = StreamCamSession();
        foreach (string session in new[] { first, second })
        {
            Call(c => c.SetCameraNumber(session, 1, null, -1, new[] { "Resolution=320x240" }));
            Call(c => c.CameraStartLive(session, null, -1, new[] { "Resolution=320x240" }));
        }

        Assert.Equal(fixture.Service.WorkerOf(first), fixture.Service.WorkerOf(second));
        // The worker the second session was started with goes after its grace period.
        Assert.True(ProxyService.WaitFor(() => fixture.Service.Workers().Count == 1, 30));
        Frame(first, 320, 240);
        Frame(second, 320, 240);

        // A viewer without complete control does not stop the other's video; alone it does.
        Call(c => c.CameraStop(first));
        Assert.Contains("CameraLive", WorkerState(second));
        Call(c => c.DestroySession(first));
        // With the first session destroyed, the second is alone and its stop ends the live view.
        Call(c => c.CameraStop(second));
        Assert.DoesNotContain("CameraLive", WorkerState(second));
        fixture.Service.DestroyWorkerOf(second);
    }

    [Fact]
    public void SaveFileRecordsTheLiveVideoToAnFlvFile()
    {
        string file = Path.Combine(Path.GetTempPath(), "live-" + Guid.NewGuid() + ".flv");
        string session = StreamCamSession();
        Call(c => c.SetCameraNumber(session, 1, null, -1, new[] { "Resolution=320x240" }));
        // The SaveFile argument names the FLV file the live video is written to.
        Call(c => c.CameraStartLive(session, null, -1, new[] { "SaveFile=" + file, "Resolution=320x240" }));

        // Waits until over 20000 bytes have been written, enough to hold several frames.
        Assert.True(ProxyService.WaitFor(() => File.Exists(file) && new FileInfo(file).Length > 20000, 20));

        // Three gray frames at 320x240 take one byte per pixel: 3*320*240 = 230400 bytes.
        Assert.True(Ffmpeg("-i " + file + " -frames:v 3 -f rawvideo -pix_fmt gray -").Length >= 3 * 320 * 240);
        fixture.Service.DestroyWorkerOf(session);
        File.Delete(file);
    }

    [Fact]
    public void CameraSaveImageWritesAJpegSnapshot()
    {
        string file = Path.Combine(Path.GetTempPath(), "snap-" + Guid.NewGuid() + ".jpg");
        string session = StreamCamSession();
        Call(c => c.SetCameraNumber(session, 1, null, -1, new[] { "Resolution=320x240" }));
        Call(c => c.CameraStartLive(session, null, -1, new[] { "Resolution=320x240" }));
        // A decoded frame first proves video is flowing before the snapshot is asked for.
        Frame(session, 320, 240);

        Call(c => c.CameraSaveImage(session, file));

        // System.Drawing loads the saved file. RawFormat shows the bytes really are JPEG, whatever
        // the extension says.
        using (var image = new Bitmap(file))
        {
            Assert.Equal(System.Drawing.Imaging.ImageFormat.Jpeg, image.RawFormat);
            Assert.Equal(320, image.Width);
        }
        fixture.Service.DestroyWorkerOf(session);
        File.Delete(file);
    }

    [Fact]
    public void CameraBackInTimeStartPlaysTheRecordingToTheViewer()
    {
        string session = SpectrumSession();
        Call(c => c.SetCameraNumber(session, 1, null, -1, new string[0]));
        Call(c => c.SetCameraQuality(session, Quality.Low));

        // Asks for playback from one hour before now, in UTC.
        Call(c => c.CameraBackInTimeStart(session, DateTime.UtcNow.AddHours(-1), null, -1, new[] { "Resolution=320x240" }));

        Assert.Contains("CameraPlayback", WorkerState(session));
        Frame(session, 320, 240);
        fixture.Service.DestroyWorkerOf(session);
    }

    [Fact]
    public void PtzCommandsReachTheVideoManagementServer()
    {
        string session = SpectrumSession();
        Call(c => c.SetCameraNumber(session, 1, null, -1, new string[0]));
        Call(c => c.DeviceConnect(session));
        // Empties the command queue of lines from earlier calls, so only this test's commands are
        // matched below.
        while (fixture.Spectrum.Ptz.TryTake(out _)) { }

        Call(c => c.SetTelemetrySpeed(session, Speed.Fast));
        Call(c => c.TelemetryMove(session, Direction.Up));
        Call(c => c.TelemetryMoveStop(session));
        Call(c => c.TelemetryZoomTele(session));
        Call(c => c.TelemetryZoomStop(session));
        Call(c => c.PresetGoTo(session, 1));

        // The expected lines in order. Fast speed gives 0.4 on the moved axis, each stop sends
        // zeros, and preset 1 is looked up in a preset list before it is called by its name.
        string[] expected = { "move 0 0.4 0", "move 0 0 0", "move 0 0 0.4", "move 0 0 0", "presets", "preset p-door" };
        foreach (string command in expected)
        {
            string line;
            // Waits up to 10 seconds for each line, with the expected command as the failure
            // message.
            Assert.True(fixture.Spectrum.Ptz.TryTake(out line, 10000), command);
            Assert.StartsWith("PTZ 00-1C-B6-00-00-01 " + command, line);
        }
        fixture.Service.DestroyWorkerOf(session);
    }

    [Fact]
    public void OutputsSwitchTheRecordersRelays()
    {
        string session = DeviceSession("DevDwVmaxP.dll", "DevDwVmaxP.DwVmaxP", 0, "admin");
        Call(c => c.SetCameraNumber(session, 1, null, -1, new[] { "Resolution=352x240" }));
        Call(c => c.SetCameraQuality(session, Quality.Low));
        Call(c => c.CameraStartLive(session, null, -1, new[] { "Resolution=352x240" }));
        // The stand-in draws its relays (bit n - 1 for output n) as the fifth row of 8x8 blocks on
        // its 352x240 frames.
        Func<int> relays = () =>
        {
            // A gray frame has one byte per pixel, so 352*240 bytes per frame.
            byte[] frame = Frame(session, 352, 240, "gray", 1);
            // Samples the centre of each of 32 blocks on row 36, the middle of the fifth block
            // row. The leftmost block becomes the top bit, so word bit 1 (output 2) is block 30 at
            // x = 244, byte index 36*352+244 = 12916. A sample above 128 counts as on.
            return Enumerable.Range(0, 32).Aggregate(0, (word, bit) => word << 1 | (frame[(4 * 8 + 4) * 352 + bit * 8 + 4] > 128 ? 1 : 0));
        };

        Call(c => c.SetOutputNumber(session, 2));
        Call(c => c.OutputOn(session));
        // Output 2 on sets only bit 1, which is 0b10.
        Assert.Equal(0b10, relays());
        Call(c => c.OutputOff(session));
        Assert.Equal(0, relays());

        // Four relays, no pulse (IOutputType) and no state report (IOutputState).
        Call(c => c.SetOutputNumber(session, 5));
        // Output 5 is beyond the device's four relays, so switching it on faults.
        Assert.ThrowsAny<FaultException>(() => Call(c => c.OutputOn(session)));
        Assert.ThrowsAny<FaultException>(() => Call(c => c.OutputPulse(session)));
        Assert.ThrowsAny<FaultException>(() => Call(c => c.OutputGetState(session)));
        fixture.Service.DestroyWorkerOf(session);
    }

    [Fact]
    public void AudioReceiveOnPlaysTheCamerasAudioUntilAudioReceiveOff()
    {
        string session = SpectrumSession();
        Call(c => c.SetCameraNumber(session, 2, null, -1, new string[0]));
        Call(c => c.SetCameraQuality(session, Quality.Low));
        Call(c => c.CameraStartLive(session, null, -1, new string[0]));

        // Receives audio from camera 2.
        Call(c => c.AudioReceiveOn(session, 2, null, new string[0]));
        // One second of 16-bit mono at 8 kHz is 16000 bytes.
        byte[] heard = Ffmpeg("-i " + Rtmp("audio:" + session) + " -t 1 -f s16le -ac 1 -ar 8000 -");
        Call(c => c.AudioReceiveOff(session));
        // After AudioReceiveOff the same capture, limited to 8 seconds, must return nothing at
        // all.
        byte[] after = Ffmpeg("-i " + Rtmp("audio:" + session) + " -t 1 -f s16le -ac 1 -ar 8000 -", 8);

        // At least 90% of a second must arrive: 8000*2*9/10 = 14400 bytes.
        Assert.True(heard.Length >= 8000 * 2 * 9 / 10, heard.Length.ToString());
        Assert.Empty(after);
        fixture.Service.DestroyWorkerOf(session);
    }

    [Fact]
    public void TalkAndNotificationsAreRefusedByADeviceWithoutThem()
    {
        string session = SpectrumSession();

        // The Spectrum plug-in refuses talk-back and notifications, so both calls fault.
        Assert.ThrowsAny<FaultException>(() => Call(c => c.AudioTransmitOn(session, 1, null, new string[0])));
        Assert.ThrowsAny<FaultException>(() => Call(c => c.SendMessage(session,
            new NotificationMessage { Message = new MidaDex.Devices.Message { Subject = "Door", Content = "Open" }, Recipients = new Recipient[0] })));
        fixture.Service.DestroyWorkerOf(session);
    }

    string TalkSession(string file, string type = "TalkTestDevice")
    {
        // Type names have no namespace because the test devices are declared without one. The file
        // path goes in extraValue, which becomes Server.ExtraValue.
        return Call(c => c.CreateSessionEx2("MidaDex.Tests.dll", type, "127.0.0.1", 0, "", "", file, "",
            new SessionSettings { ClientUsage = ClientUsageType.EndUser }, ""));
    }

    [Fact]
    public void TalkBackByTransmitAudioAndTheTcpStreamReachesTheDevice()
    {
        string file = Path.GetTempFileName();
        string session = TalkSession(file);
        // 4096 bytes of (i*7) truncated to a byte. They are sent in two halves by two routes, and
        // the result must match them exactly in order.
        byte[] speech = Enumerable.Range(0, 4096).Select(i => (byte)(i * 7)).ToArray();

        Call(c => c.AudioTransmitOn(session, 1, null, new string[0]));
        Call(c => c.TransmitAudio(session, speech.Take(2048).ToArray()));
        // The first half comes in by SOAP and must reach the device's file before the socket part
        // starts.
        Assert.True(ProxyService.WaitFor(() => new FileInfo(file).Length >= 2048, 10));

        // The rest by the talk-back stream on the RTMP port: the session's request, then sample 0;
        // each packet is its type and its data's big-endian length.
        using (var client = new TcpClient("127.0.0.1", fixture.Service.RtmpPort))
        {
            Action<int, byte[], byte[]> send = (type, index, data) =>
            {
                // Packet: type byte, then the data length as four big-endian bytes, then the
                // index, then the data. HostToNetworkOrder plus BitConverter gives big-endian
                // bytes on any machine. The index bytes are not counted in the length.
                byte[] packet = new byte[] { (byte)type }.Concat(BitConverter.GetBytes(System.Net.IPAddress.HostToNetworkOrder(data.Length))).Concat(index).Concat(data).ToArray();
                client.GetStream().Write(packet, 0, packet.Length);
            };
            // Two 0x80 bytes open the talk-back stream on the RTMP port.
            client.GetStream().Write(new byte[] { 0x80, 0x80 }, 0, 2);
            send(1, new byte[0], Encoding.ASCII.GetBytes(session));
            // Type 2 with a zero index carries the second half of the audio.
            send(2, new byte[4], speech.Skip(2048).ToArray());
            Assert.True(ProxyService.WaitFor(() => new FileInfo(file).Length >= speech.Length, 10));
        }
        Call(c => c.AudioTransmitOff(session));
        // The file must equal all 4096 bytes: SOAP half first, socket half after it.
        Assert.Equal(speech, File.ReadAllBytes(file));
        fixture.Service.DestroyWorkerOf(session);
        File.Delete(file);
    }

    [Fact]
    public void VideoPushedOverTcpPlaysToAnRtmpViewerOfTheSession()
    {
        // An empty extraValue is enough here because this camera writes no file.
        string session = TalkSession("", "PushedTestCamera");
        Call(c => c.SetCameraNumber(session, 1, null, -1, new string[0]));
        Call(c => c.CameraStartLive(session, null, -1, new string[0]));
        // Ten seconds of solid red at 160x120 and 10 frames per second, H.264 with a key frame
        // every picture, as FLV to standard output.
        byte[] flv = Ffmpeg("-f lavfi -i color=red:size=160x120:rate=10 -t 10 -c:v libx264 -g 1 -f flv -");
        // The viewer starts first and waits on its own task, while this thread pushes the video.
        Task<byte[]> viewer = Task.Run(() => Frame(session, 160, 120));

        // The video stream on the RTMP port: 0x40 0x40, the request with the worker's id (type 1,
        // big-endian length), then samples of the FLV stream (type 3, length in the machine's order)
        // until the viewer has its frames; each picture is a key frame, so any that reaches it decodes.
        using (var client = new TcpClient("127.0.0.1", fixture.Service.RtmpPort))
        {
            byte[] worker = Encoding.ASCII.GetBytes(fixture.Service.WorkerOf(session));
            // 0x40 0x40, then type 1, then the worker id's length as four big-endian bytes, then
            // the id as ASCII.
            byte[] request = new byte[] { 0x40, 0x40, 1 }.Concat(BitConverter.GetBytes(System.Net.IPAddress.HostToNetworkOrder(worker.Length))).Concat(worker).ToArray();
            // The length of type 3 is the FLV's length in machine byte order, unlike the request's
            // big-endian length.
            byte[] sample = new byte[] { 3 }.Concat(BitConverter.GetBytes(flv.Length)).Concat(flv).ToArray();
            client.GetStream().Write(request, 0, request.Length);
            // Sends the whole FLV again every half second until the viewer has both frames.
            while (!viewer.Wait(500))
                client.GetStream().Write(sample, 0, sample.Length);
        }

        // The pixel at the centre of the 160x120 frame. A failed Frame inside the task surfaces
        // here through Result.
        Color red = Pixel(viewer.Result, 160, 80, 60);
        Assert.True(red.R > 200 && red.G < 60 && red.B < 60, red.ToString());
        fixture.Service.DestroyWorkerOf(session);
    }

    [Fact]
    public void TalkBackToADeviceWithoutAudioDataPlaysOnTheSoundCard()
    {
        string session = TalkSession("", "TalkTestSpeaker");
        byte[] speech = Enumerable.Range(0, 4096).Select(i => (byte)(i * 7 + 1)).ToArray();
        // Code page 28591 maps each byte to one character and back. That lets a search for the
        // byte sequence inside the played file use string Contains.
        Encoding bytes = Encoding.GetEncoding(28591);

        Call(c => c.AudioTransmitOn(session, 1, null, new string[0]));
        Call(c => c.TransmitAudio(session, speech));

        // Played names the file the service's sound output writes to. The whole 4096-byte speech
        // must appear somewhere in it.
        Assert.True(ProxyService.WaitFor(() => File.Exists(fixture.Service.Played) && bytes.GetString(File.ReadAllBytes(fixture.Service.Played)).Contains(bytes.GetString(speech)), 10));
        Call(c => c.AudioTransmitOff(session));
        fixture.Service.DestroyWorkerOf(session);
    }

    [Fact]
    public void SendMessageReachesTheDevice()
    {
        string file = Path.GetTempFileName();
        string session = TalkSession(file);

        // The device's return value of true comes back through the service to the caller.
        Assert.True(Call(c => c.SendMessage(session,
            new NotificationMessage { Message = new MidaDex.Devices.Message { Subject = "Door", Content = "Open" }, Recipients = new Recipient[0] })));

        // TalkTestDevice writes "Subject: Content" to the extraValue path plus ".txt".
        Assert.Equal("Door: Open", File.ReadAllText(file + ".txt"));
        fixture.Service.DestroyWorkerOf(session);
        File.Delete(file);
        File.Delete(file + ".txt");
    }

    [Fact]
    public void APolicyRequestIsAnsweredOnThePolicyAndRtmpPorts()
    {
        // Both the fixed policy port from DeviceProxy and the service's RTMP port must answer.
        foreach (int port in new[] { DeviceProxy.DEFAULT_FPP_PORT, fixture.Service.RtmpPort })
        {
            using (var client = new TcpClient("127.0.0.1", port))
            {
                NetworkStream stream = client.GetStream();
                // The request ends in a NUL byte.
                byte[] request = Encoding.ASCII.GetBytes("<policy-file-request/>\0");
                stream.Write(request, 0, request.Length);
                // Reads until the service closes the connection, so the reply must be followed by
                // a close.
                string policy = new StreamReader(stream, Encoding.ASCII).ReadToEnd();

                Assert.Contains("<cross-domain-policy><allow-access-from domain=\"*\" to-ports=\"*\" /></cross-domain-policy>", policy);
            }
        }
    }

    /// <summary>A network stream that gives at most a few bytes a read.</summary>
    class Trickle : MemoryStream
    {
        public Trickle(byte[] data) : base(data) { }
        /// <summary>
        /// Returns at most 3 bytes per read, so the reader must assemble headers and bodies across
        /// many partial reads.
        /// </summary>
        public override int Read(byte[] buffer, int offset, int count) { return base.Read(buffer, offset, Math.Min(count, 3)); }
    }

    [Fact]
    public void AnRtmpMessageArrivingInPiecesIsReadWhole()
    {
        var written = new MemoryStream();
        RTMPMessageCommand reply = RTMPMessageCommand.CreateConnectSuccessCommand(1, "Created an RTMP application");
        // A connect-success command written whole on chunk stream 3.
        new RTMPMessageWriter(written).Write(new RTMPHeader { ChunkStreamId = 3, MessageType = reply.Type, MessageSize = reply.MessageSize }, reply);

        var reader = new RTMPMessageReader(new Trickle(written.ToArray()));
        RTMPHeader header = null;
        RTMPMessage message = null;
        // GetNextMessage is called again until it reports a complete message, since each read
        // yields at most 3 bytes.
        while (!reader.GetNextMessage(ref header, ref message)) { }

        Assert.Equal("_result", ((RTMPMessageCommand)message).CommandName);
        Assert.Equal(reply.MessageSize, header.MessageSize);

        // After the peer's set-chunk-size, its chunks are read at the new size.
        written = new MemoryStream();
        var writer = new RTMPMessageWriter(written);
        var chunkSize = new RTMPMessageChunkSize(4096);
        // A set-chunk-size of 4096 goes out on chunk stream 2 first. Only after it does the writer
        // switch to 4096-byte chunks.
        writer.Write(new RTMPHeader { ChunkStreamId = 2, MessageType = chunkSize.Type, MessageSize = chunkSize.MessageSize }, chunkSize);
        writer.WriteChunkSize = 4096;
        writer.Write(new RTMPHeader { ChunkStreamId = 3, MessageType = reply.Type, MessageSize = reply.MessageSize }, reply);
        reader = new RTMPMessageReader(new Trickle(written.ToArray()));
        header = null;
        message = null;
        // Skips the chunk-size message until the command arrives. The command is only read whole
        // if the reader applied the new chunk size.
        while (!reader.GetNextMessage(ref header, ref message) || !(message is RTMPMessageCommand)) { }
        Assert.Equal(reply.MessageSize, header.MessageSize);

        // A full non-blocking queue of items it may not drop takes no more, and does not hang.
        var queue = new BlockingDispatchQueue(1, false, true);
        var item = new RTMPMessageDispatchItem { Header = header, Message = message };
        // Two Enqueue calls into a queue of one must return within five seconds instead of
        // blocking.
        Assert.True(Task.Run(() => { queue.Enqueue(item); queue.Enqueue(item); }).Wait(5000));
    }
}
