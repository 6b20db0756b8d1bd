/*
 * Tests the generic stream camera plug-in against a Python RTSP server process started once per
 * test class on a loopback port. Each test loads the plug-in from its DLL and gives it a URL,
 * through the server details or a template, plus a camera number. It then starts live video and
 * checks the frame events, a saved snapshot, or the exception raised for a bad address. The later
 * tests feed mail text to StreamEvent and check the fields it decodes from an XML alarm block, a
 * base64 or quoted-printable part, or the subject line alone.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using DevStreamGeneric;
using MidaDex.Devices;
using Xunit;

/// <summary>
/// Starts the RTSP camera stand-in (stubs/RtspCamera) on a free loopback port for the StreamCam tests.
/// </summary>
public sealed class RtspCameraFixture : IDisposable
{
    readonly Process camera;
    public readonly int Port;

    public RtspCameraFixture()
    {
        // Binding to port 0 lets the OS choose a free port. The listener is stopped again so that
        // the Python process can bind that number itself.
        TcpListener free = new TcpListener(IPAddress.Loopback, 0);
        free.Start();
        Port = ((IPEndPoint)free.LocalEndpoint).Port;
        free.Stop();
        camera = Process.Start(new ProcessStartInfo("/usr/bin/python3", "\"" + Path.Combine(ProxyService.Root(), "stubs", "RtspCamera", "rtsp_camera.py") + "\" " + Port)
        {
            UseShellExecute = false,
            RedirectStandardOutput = true
        });
        // Waits for the first line of output before any test connects.
        camera.StandardOutput.ReadLine();
    }

    public void Dispose()
    {
        camera.Kill();
        camera.WaitForExit();
    }
}

public class StreamCamTests : IClassFixture<RtspCameraFixture>
{
    readonly RtspCameraFixture camera;

    public StreamCamTests(RtspCameraFixture camera)
    {
        this.camera = camera;
    }

    /// <summary>Loads the plug-in by file and type name and points it at the stand-in camera, as the worker does.</summary>
    StreamCam Device(string extraValue, int cameraNumber = 1)
    {
        string dll = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DevStreamGeneric.dll");
        StreamCam device = (StreamCam)Assembly.LoadFile(dll).CreateInstance("DevStreamGeneric.StreamCam", true);
        // Host, port and credentials are left empty, and the fifth argument carries the camera
        // URL.
        device.Server = new ServerDetails("", 0, "", "", extraValue);
        device.Size = new Size(320, 240);
        device.CameraNumber = cameraNumber;
        return device;
    }

    /// <summary>Subscribes as the worker does and waits for the first frame.</summary>
    static DeviceDataEventArgs FirstFrame(StreamCam device)
    {
        DeviceDataEventArgs frame = null;
        ManualResetEvent arrived = new ManualResetEvent(false);
        device.CameraDataReceived += (s, e) => { frame = e; arrived.Set(); };
        device.CameraStartLive();
        Assert.Equal(DeviceDataFormat.YUV, device.CameraDataFormat);
        // The handler overwrites frame for every delivery until CameraStop, so the returned args
        // are the latest ones seen, not necessarily the first.
        Assert.True(arrived.WaitOne(15000));
        device.CameraStop();
        return frame;
    }

    [Fact]
    public void StreamCamDeliversLiveFramesOfTheCameraSize()
    {
        using (StreamCam device = Device("rtsp://127.0.0.1:" + camera.Port + "/camera{#} rtsp_transport:tcp;", 3))
        {
            DeviceDataEventArgs frame = FirstFrame(device);
            Assert.Equal(320, frame.Width);
            Assert.Equal(240, frame.Height);
            // 320*240*3/2 = 115200 bytes is one planar 4:2:0 frame, and Source carries the camera
            // number 3.
            Assert.Equal(320 * 240 * 3 / 2, frame.Count);
            Assert.Equal(3, frame.Source);
        }
    }

    [Fact]
    public void StreamCamBuildsItsUrlFromATemplate()
    {
        using (StreamCam device = Device(null, 2))
        {
            device.Server = new ServerDetails("127.0.0.1", camera.Port, "", "");
            // With no URL in the extra value, the address is built from the template's {Host},
            // {Port} and {Input1} fields.
            device.DeviceURLTemplate = "rtsp://{Host}:{Port}/camera{Input1}";
            Assert.Equal(240, FirstFrame(device).Height);
        }
    }

    [Fact]
    public void StreamCamSavesASnapshotOfTheTestPicture()
    {
        string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".bmp");
        using (StreamCam device = Device("rtsp://127.0.0.1:" + camera.Port + "/camera1"))
        {
            ManualResetEvent shown = new ManualResetEvent(false);
            device.CameraNewImage += (s, e) => shown.Set();
            // CreateControl creates the window handle even though the control is never placed on a
            // visible form.
            device.CreateControl();
            device.CameraStartLive();
            Assert.True(shown.WaitOne(15000));
            Thread.Sleep(200);
            device.CameraSaveImage(file);
            device.CameraStop();
        }
        using (Bitmap image = new Bitmap(file))
        {
            Assert.Equal(320, image.Width);
            // Row 40 crosses the test picture's bars: white at x 20, yellow at 65 and blue at 300.
            Color white = image.GetPixel(20, 40), yellow = image.GetPixel(65, 40), blue = image.GetPixel(300, 40);
            Assert.True(white.R > 150 && white.G > 150 && white.B > 150, white.ToString());
            Assert.True(yellow.R > 150 && yellow.G > 150 && yellow.B < 80, yellow.ToString());
            Assert.True(blue.B > 150 && blue.R < 80 && blue.G < 80, blue.ToString());
        }

        // Two pixels wide, rows padded to four bytes as the decoder hands them: a blue row, a red row.
        RGBFrame narrow = new RGBFrame();
        // The stride is 8 bytes, not 6. Pixel (1, 1) starts at byte 11 and reads 0, 0, 255, which
        // is red, while skipping no padding would start at byte 9 and read 0, 255, 0. Checking
        // both rows also catches an image saved upside down.
        narrow.SetRGBData(new byte[] { 255, 0, 0, 255, 0, 0, 0, 0, 0, 0, 255, 0, 0, 255, 0, 0 }, 2, 2);
        narrow.SaveImage(file);
        using (Bitmap image = new Bitmap(file))
        {
            Assert.Equal(Color.Blue.ToArgb(), image.GetPixel(1, 0).ToArgb());
            Assert.Equal(Color.Red.ToArgb(), image.GetPixel(1, 1).ToArgb());
        }
    }

    [Fact]
    public void StreamCamReportsAWrongUrlOrAClosedPort()
    {
        TcpListener closed = new TcpListener(IPAddress.Loopback, 0);
        closed.Start();
        // A port taken from the OS and released again, so nothing listens on it.
        int closedPort = ((IPEndPoint)closed.LocalEndpoint).Port;
        closed.Stop();
        // The cases are an unknown path, a closed port, and the {#} URL with camera 9.
        foreach (string url in new[] { "rtsp://127.0.0.1:" + camera.Port + "/nocamera", "rtsp://127.0.0.1:" + closedPort + "/camera1", "rtsp://127.0.0.1:" + camera.Port + "/camera{#}" })
        {
            using (StreamCam device = Device(url, 9))
            {
                Stopwatch watch = Stopwatch.StartNew();
                Assert.Throws<InvalidOperationException>(() => device.CameraStartLive());
                // Each failure must come back as InvalidOperationException within 12 seconds and
                // leave the device not live.
                Assert.True(watch.ElapsedMilliseconds < 12000);
                Assert.False(device.IsLive);
            }
        }
    }
    /// <summary>
    /// An XML alarm block with server ID, input, event name, extra text and time, and AssertAlarm
    /// checks every one of these decoded fields.
    /// </summary>
    const string Alarm = "<Alarm><ServerID>5</ServerID><Input1>2</Input1><EventType>Motion Detected</EventType><ExtraText>door</ExtraText><DateTime>2026-01-02 03:04:05</DateTime></Alarm>";

    static StreamEvent Decode(string mail)
    {
        StreamEvent alarm = new StreamEvent();
        alarm.FromString(mail);
        return alarm;
    }

    static void AssertAlarm(StreamEvent alarm)
    {
        Assert.Equal(5, alarm.ServerId);
        Assert.Equal(2, alarm.Input1);
        Assert.Equal((int)StreamEvent.ServerTypeEventNums.MotionDetected, alarm.ServerTypeEventNum);
        Assert.Equal("door", alarm.ExtraText);
        Assert.Equal(new DateTime(2026, 1, 2, 3, 4, 5), alarm.DateTimeOnServer);
    }

    [Fact]
    public void StreamEventDecodesTheAlarmBlockOfAMail()
    {
        AssertAlarm(Decode("Subject: Alarm\r\n\r\n" + Alarm + "\r\n"));
        // A text part without the block beside it leaves the decoded block as it is.
        string note = Convert.ToBase64String(Encoding.ASCII.GetBytes("See the alarm above."));
        AssertAlarm(Decode("Subject: Alarm\n\n" + Alarm + "\nContent-Type: text/plain\nContent-Transfer-Encoding: base64\n" + note + "\n\n--b--\n"));
    }

    [Fact]
    public void StreamEventDecodesABase64Part()
    {
        string body = Convert.ToBase64String(Encoding.ASCII.GetBytes(Alarm));
        AssertAlarm(Decode("Subject: Alarm\nContent-Type: text/plain\nContent-Transfer-Encoding: base64\n" + body + "\n\n--b--\n"));
    }

    [Fact]
    public void StreamEventDecodesAQuotedPrintablePart()
    {
        // An equals sign followed by a newline is a quoted-printable soft line break that rejoins
        // the tag name, and =20 encodes the space.
        string body = Alarm.Replace("<Alarm>", "<Ala=\nrm>").Replace("Motion Detected", "Motion=20Detected");
        AssertAlarm(Decode("Subject: Alarm\nContent-Type: text/plain\nContent-Transfer-Encoding: quoted-printable\n" + body + "\n\n--b--\n"));
    }

    [Fact]
    public void StreamEventFallsBackToTheSubject()
    {
        // A known subject without an alarm block maps to its event and sets Input1 to 1, while an
        // unknown subject is kept as ExtraText.
        StreamEvent known = Decode("Subject: Fire Alarm\r\n\r\nno block here");
        Assert.Equal((int)StreamEvent.ServerTypeEventNums.FireAlarm, known.ServerTypeEventNum);
        Assert.Equal(1, known.Input1);
        StreamEvent unknown = Decode("Subject: Hello there\r\n\r\nno block here");
        Assert.Equal("Hello there", unknown.ExtraText);
    }
}
