using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using MidaDex.Devices;
using MidaDex.Types;
using Xunit;

/// <summary>
/// Starts the video-management server stand-in on a free loopback port for the Spectrum tests.
/// </summary>
public sealed class SpectrumServerFixture : IDisposable
{
    readonly Process server;
    public readonly int Port;
    public readonly BlockingCollection<string> Ptz = new BlockingCollection<string>();

    public SpectrumServerFixture()
    {
        server = StartStandIn("SpectrumServer", "spectrum_server.py", out Port);
        new Thread(() =>
        {
            string line;
            while ((line = server.StandardOutput.ReadLine()) != null)
                Ptz.Add(line);
        }) { IsBackground = true }.Start();
    }

    /// <summary>Starts a Python stand-in of stubs/ on a free port; it prints its port on its first line.</summary>
    internal static Process StartStandIn(string folder, string script, out int port)
    {
        Process server = Process.Start(new ProcessStartInfo("python3", "\"" + Path.Combine(ProxyService.Root(), "stubs", folder, script) + "\" 0")
        {
            UseShellExecute = false,
            RedirectStandardOutput = true
        });
        port = int.Parse(server.StandardOutput.ReadLine());
        return server;
    }

    public void Dispose()
    {
        server.Kill();
        server.WaitForExit();
    }
}

[Collection("Sound card")]
public class SpectrumTests : IClassFixture<SpectrumServerFixture>
{
    readonly SpectrumServerFixture server;

    public SpectrumTests(SpectrumServerFixture server)
    {
        this.server = server;
    }

    /// <summary>Loads the plug-in by file and type name and points it at the stand-in, as the worker does.</summary>
    IDevice Device(string user = "admin", string password = "admin123")
    {
        string dll = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DevDwSpectrum.dll");
        IDevice device;
        using (var loader = new DeviceProxyWorker.DLLLoader())
            device = (IDevice)loader.LoadFromDLL(dll, "DevDwSpectrum.DwSpectrum");
        device.Server = new ServerDetails("127.0.0.1", server.Port, user, password);
        ((System.Windows.Forms.Control)device).Size = new Size(320, 240);
        return device;
    }

    static Bitmap Snapshot(IDevice device)
    {
        string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".jpg");
        ((ICameraSave)device).CameraSaveImage(file);
        using (var image = new Bitmap(file))
        {
            var copy = new Bitmap(image);
            File.Delete(file);
            return copy;
        }
    }

    /// <summary>Colour of the cell's centre: the stand-in tints each camera's frames by channel.</summary>
    static Color Cell(Bitmap image, int index, int division)
    {
        int w = image.Width / division, h = image.Height / division;
        return image.GetPixel((index % division) * w + w / 2, (index / division) * h + h / 2);
    }

    static bool Dark(Color c)
    {
        return c.R < 30 && c.G < 30 && c.B < 30;
    }

    static void Stop(IDevice device)
    {
        ((ICamera)device).CameraStop();
        ((IDeviceConnectDisconnect)device).DeviceDisconnect();
    }

    [Fact]
    public void WrongPasswordIsRefused()
    {
        IDevice device = Device("admin", "wrong");
        var e = Assert.ThrowsAny<Exception>(() => ((IDeviceConnectDisconnect)device).DeviceConnect());
        Assert.Equal("Invalid account information.", e.Message);

        // After a disconnect, live video connects again with the details given since.
        device = Device();
        ((IDeviceConnectDisconnect)device).DeviceConnect();
        ((IDeviceConnectDisconnect)device).DeviceDisconnect();
        device.Server = new ServerDetails("127.0.0.1", server.Port, "admin", "wrong");
        e = Assert.ThrowsAny<Exception>(() => ((ICamera)device).CameraStartLive());
        Assert.Equal("Invalid account information.", e.Message);
    }

    [Fact]
    public void CameraListIsTheDeviceConfiguration()
    {
        IDevice device = Device();
        ((IDeviceConnectDisconnect)device).DeviceConnect();
        DeviceConfiguration config = ((IDeviceConfigurationGet)device).DeviceConfigurationGet().Single();
        Assert.Equal(new[] { "Entrance PTZ", "Lobby", "Yard PTZ" }, config.Cameras.Select(c => c.Name));
        Assert.Equal(new[] { 1, 2, 3 }, config.Cameras.Select(c => c.Input1));
        Assert.Equal("{0c000000-0000-4000-8000-000000000002}", config.Cameras[1].ExtraValue);
        Assert.Equal(2, config.Audios.Single().Input1);
        Assert.Equal(server.Port, config.Port);
    }

    [Fact]
    public void NonAdminSeesOnlyTheCamerasOfItsLayouts()
    {
        IDevice device = Device("viewer", "viewer123");
        ((IDeviceConnectDisconnect)device).DeviceConnect();
        DeviceConfiguration config = ((IDeviceConfigurationGet)device).DeviceConfigurationGet().Single();
        Assert.Equal(new[] { "Entrance PTZ", "Yard PTZ" }, config.Cameras.Select(c => c.Name));
        Assert.Empty(config.Audios);
    }

    [Fact]
    public void LiveVideoOfOneCameraIsDrawn()
    {
        IDevice device = Device();
        int frames = 0;
        ((ICameraNewImageEvent)device).CameraNewImage += (s, e) => Interlocked.Increment(ref frames);
        ((IDeviceConnectDisconnect)device).DeviceConnect();
        ((ICameraMultipleNumbers)device).CameraNumber = 2;
        ((ICamera)device).CameraStartLive();
        Thread.Sleep(800);
        Bitmap image = Snapshot(device);
        Stop(device);
        Assert.InRange(frames, 3, 16);
        Assert.False(Dark(Cell(image, 0, 1)));
    }

    [Fact]
    public void LiveVideoOfSeveralCamerasFillsTheirCells()
    {
        IDevice device = Device();
        ((IDeviceConnectDisconnect)device).DeviceConnect();
        ((ICameraMultiple)device).CameraNumbers = new[] { 3, 1, 2, 1 };
        Thread.Sleep(800);
        Bitmap image = Snapshot(device);
        Stop(device);
        Color[] cells = Enumerable.Range(0, 4).Select(i => Cell(image, i, 2)).ToArray();
        Assert.All(cells.Take(3), c => Assert.False(Dark(c)));
        Assert.True(Dark(cells[3]));
        Assert.Equal(3, cells.Take(3).Distinct().Count());
    }

    [Fact]
    public void PlaybackOpensOnlyTheSelectedCamera()
    {
        IDevice device = Device();
        ((ICameraMultipleNumbers)device).CameraNumber = 2;
        ((ICameraMultiple)device).CameraNumbers = new[] { 1, 2 };
        ((IDeviceConnectDisconnect)device).DeviceConnect();
        ((ICameraBackInTime)device).CameraStartPlayback(new DateTime(2021, 3, 5, 14, 0, 0, DateTimeKind.Utc));
        Thread.Sleep(800);
        Bitmap image = Snapshot(device);
        Stop(device);
        Assert.True(Dark(Cell(image, 0, 2)));
        Assert.False(Dark(Cell(image, 1, 2)));
    }

    [Fact]
    public void LowQualityAsksForTheSmallStream()
    {
        IDevice device = Device();
        var sizes = new ConcurrentQueue<Size>();
        ((ICameraDataEvent)device).CameraDataReceived += (s, e) => sizes.Enqueue(new Size(e.Width, e.Height));
        device.GetType().GetProperty("IsProxied").SetValue(device, true);
        ((IDeviceConnectDisconnect)device).DeviceConnect();
        ((ICameraQuality)device).CameraQuality = Quality.Medium;
        Thread.Sleep(400);
        ((ICameraQuality)device).CameraQuality = Quality.Low;
        Thread.Sleep(400);
        Stop(device);
        Assert.Equal(new Size(640, 480), sizes.First());
        Assert.Equal(new Size(320, 240), sizes.Last());
    }

    [Fact]
    public void SnapshotIsSavedAsJpeg()
    {
        IDevice device = Device();
        ((IDeviceConnectDisconnect)device).DeviceConnect();
        ((ICamera)device).CameraStartLive();
        Thread.Sleep(500);
        string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".jpg");
        ((ICameraSave)device).CameraSaveImage(file);
        Stop(device);
        byte[] data = File.ReadAllBytes(file);
        File.Delete(file);
        Assert.Equal(new byte[] { 0xFF, 0xD8 }, data.Take(2));
        using (var image = new Bitmap(new MemoryStream(data)))
            Assert.Equal(new Size(320, 240), image.Size);
    }

    [Fact]
    public void PtzCommandsReachTheServer()
    {
        // A machine whose culture writes a decimal comma still sends 0.3.
        CultureInfo culture = Thread.CurrentThread.CurrentCulture;
        Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
        IDevice device = Device();
        ((IDeviceConnectDisconnect)device).DeviceConnect();
        while (server.Ptz.TryTake(out _)) { }
        ((ITelemetrySpeed)device).TelemetrySpeed = Speed.Medium;
        ((ICameraMultipleNumbers)device).CameraNumber = 1;
        ((ITelemetryMove)device).TelemetryMove(Direction.Up);
        ((ITelemetryMoveContinuous)device).TelemetryMoveStop();
        ((ITelemetryZoomContinuous)device).TelemetryZoomTele();
        ((ITelemetryPresetGoTo)device).TelemetryPresetGoTo(1);
        ((ICameraMultipleNumbers)device).CameraNumber = 3;
        ((ITelemetryPresetGoTo)device).TelemetryPresetGoTo(0);
        Assert.Throws(device.GetType().Assembly.GetType("DevDwSpectrum.PTZException"), () => ((ITelemetryPresetGoTo)device).TelemetryPresetGoTo(1));
        Stop(device);
        Thread.CurrentThread.CurrentCulture = culture;
        var lines = new List<string>();
        while (lines.Count < 8 && server.Ptz.TryTake(out string line, 2000))
            lines.Add(line);
        Assert.Equal(new[] {
            "PTZ 00-1C-B6-00-00-01 move 0 0.3 0",
            "PTZ 00-1C-B6-00-00-01 move 0 0 0",
            "PTZ 00-1C-B6-00-00-01 move 0 0 0.3",
            "PTZ 00-1C-B6-00-00-01 presets 2",
            "PTZ 00-1C-B6-00-00-01 preset p-door 0.3",
            "PTZ 00-1C-B6-00-00-03 presets 1",
            "PTZ 00-1C-B6-00-00-03 preset p-gate 0.3",
            "PTZ 00-1C-B6-00-00-03 presets 1" }, lines);
    }

    [Fact]
    public void AudioListenPlaysTheCameraSound()
    {
        string wav = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".wav");
        Environment.SetEnvironmentVariable("WINMM_OUT_FILE", wav);
        IDevice device = Device();
        ((IDeviceConnectDisconnect)device).DeviceConnect();
        ((ICameraMultipleNumbers)device).CameraNumber = 2;
        ((ICamera)device).CameraStartLive();
        ((IAudioMultipleNumbers)device).AudioNumber = 2;
        ((IAudioReceive)device).AudioReceiveOn();
        Thread.Sleep(1000);
        ((IAudioReceive)device).AudioReceiveOff();
        // Off closes the sound card, which lets go of its file.
        Assert.DoesNotContain(wav, Directory.GetFiles("/proc/self/fd").Select(LinkTarget));
        Thread.Sleep(700);
        long length = new FileInfo(wav).Length;
        Thread.Sleep(500);
        Stop(device);
        Assert.InRange(length, 44 + 2048 * 5, 44 + 32000 * 2);
        Assert.Equal(length, new FileInfo(wav).Length);
        File.Delete(wav);
    }

    [System.Runtime.InteropServices.DllImport("libc")]
    static extern long readlink(string path, byte[] buffer, long size);

    static string LinkTarget(string link)
    {
        byte[] buffer = new byte[4096];
        long length = readlink(link, buffer, buffer.Length);
        return length > 0 ? Encoding.UTF8.GetString(buffer, 0, (int)length) : null;
    }

    [Fact]
    public void NeverConnectedDeviceFinalizesQuietly()
    {
        IDevice device = Device();
        device.GetType().GetMethod("Finalize", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(device, null);

        // A disposed control leaves the table that routes the library's replies to it.
        device = Device();
        var table = (System.Collections.IDictionary)device.GetType().GetField("m_hHandler").GetValue(null);
        Assert.Contains(device, table.Values.Cast<object>());
        ((IDisposable)device).Dispose();
        Assert.DoesNotContain(device, table.Values.Cast<object>());
    }

    [Fact]
    public void AlarmMailIsDecoded()
    {
        string html = "<html><h5 style=\"margin: 0;padding: 0;font-family: &quot;HelveticaNeue-Light&quot;, &quot;Helvetica Neue Light&quot;, &quot;Helvetica Neue&quot;, Helvetica, Arial, &quot;Lucida Grande&quot;, sans-serif;line-height: 1.1;margin-bottom: 15px;color: #000;font-weight: 900;font-size: 17px\">Motion on camera: Entrance PTZ (192.0.2.11)</h5>"
            + "<i style=\"margin: 0;padding: 0;font-family: &quot;Helvetica Neue&quot;, &quot;Helvetica&quot;, Helvetica, Arial, sans-serif\">Fri Mar 05 2021 14:03:22</i></html>";
        string boundary = Guid.NewGuid().ToString("N");
        string mail = "From: server@site.example\r\nTo: S12@alarms.example\r\nSubject: Motion on camera Entrance PTZ\r\n"
            + "Content-Type: multipart/related; boundary=\"" + boundary + "\"\r\n\r\n"
            + "--" + boundary + "\r\nContent-Type: text/html; charset=utf-8\r\nContent-Transfer-Encoding: base64\r\n\r\n"
            + Convert.ToBase64String(Encoding.UTF8.GetBytes(html)) + "\r\n"
            + "--" + boundary + "\r\nContent-Type: image/png\r\nContent-Transfer-Encoding: base64\r\n\r\niVBORw0KGgo=\r\n--" + boundary + "--\r\n";
        Assembly plugin = Assembly.LoadFile(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DevDwSpectrum.dll"));
        Type decoder = plugin.GetTypes().Single(t => t.IsSubclassOf(typeof(IncomingAlarm)) && !t.IsAbstract);
        var alarm = (IncomingAlarm)Activator.CreateInstance(decoder);
        alarm.FromString(mail);
        Assert.Equal(new DateTime(2021, 3, 5, 14, 3, 22), alarm.DateTimeOnServer);
        Assert.Equal(1, alarm.ServerTypeEventNum);
        Assert.Equal("Entrance PTZ (192.0.2.11)", alarm.ExtraText);
        Assert.Equal(-1, alarm.Input1);
    }
}
