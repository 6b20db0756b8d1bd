using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using DeviceAPITestHarness;
using DeviceAPITestHarness.RalroRo;
using MidaDex.Devices;
using MidaDex.Types;
using Xunit;

/// <summary>
/// The test harness (003) where it runs without WPF: its integration context, camera-number
/// lists and alarm-decoder lookup.
/// </summary>
public class HarnessTests : IClassFixture<RtspCameraFixture>
{
    readonly RtspCameraFixture camera;
    static readonly string Plugin = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DevStreamGeneric.dll");

    public HarnessTests(RtspCameraFixture camera)
    {
        this.camera = camera;
    }

    [Fact]
    public void IntegrationContextDrivesAPlugInInProcess()
    {
        string extra = "rtsp://127.0.0.1:" + camera.Port + "/camera1 rtsp_transport:tcp;";
        var context = new IntegrationContext { Dll = Plugin, DllType = "DevStreamGeneric.StreamCam", Host = "127.0.0.1", Port = camera.Port, UserName = "", Password = "", ExtraValue = extra };
        context.CreateDevice();
        Assert.Equal(extra, context.Device.Server.ExtraValue);

        int frames = 0;
        ManualResetEvent arrived = new ManualResetEvent(false);
        ((ICameraDataEvent)context.Device).CameraDataReceived += (s, e) => { Interlocked.Increment(ref frames); arrived.Set(); };
        var device = (System.Windows.Forms.Control)context.Device;
        ((ICamera)context.Device).CameraStartLive();
        Assert.True(arrived.WaitOne(15000));

        context.DestroyDevice();
        Assert.Null(context.Device);
        Assert.True(device.IsDisposed);
        Thread.Sleep(300);
        int stopped = frames;
        Thread.Sleep(700);
        Assert.Equal(stopped, frames);
    }

    [Fact]
    public void IntegrationContextRefusesATypeThatIsNoDevice()
    {
        var context = new IntegrationContext { Dll = Plugin, DllType = "DevStreamGeneric.StreamEvent" };
        Assert.Throws<ArgumentException>(() => context.CreateDevice());
        Assert.Null(context.Device);
    }

    [Fact]
    public void CameraNumberListsAreParsed()
    {
        Assert.Equal(new List<int> { 1, 3, 5, 6, 7, 8 }, Tools.GetSortedDistinctCameraNumbers("1 3 5-8"));
        Assert.Equal(new List<int> { 2, 4, 5, 6 }, Tools.GetSortedDistinctCameraNumbers("6-4 2 5"));
        Assert.Null(Tools.GetSortedDistinctCameraNumbers("1 two"));
        Assert.Null(Tools.GetSortedDistinctCameraNumbers(""));
    }

    [Fact]
    public void AlarmDecoderFindsAndRunsThePlugInsIncomingAlarm()
    {
        // As ctrlAlarmDecoder lists the decoders and then creates the chosen one by name.
        var context = new IntegrationContext { Dll = Plugin };
        Assembly plugin = context.AssemblyLoader.LoadAssembly(context.Dll);
        List<Type> decoders = plugin.GetTypes().Where(t => t.IsSubclassOf(typeof(IncomingAlarm))).ToList();
        Assert.Equal(new[] { "DevStreamGeneric.DecodedAlarm", "DevStreamGeneric.StreamEvent" }, decoders.Select(t => t.ToString()).OrderBy(n => n));

        Type chosen = decoders.Single(t => t.Name == "StreamEvent");
        var alarm = (IncomingAlarm)Activator.CreateInstance(context.AssemblyLoader.LoadAssembly(context.Dll).GetType(chosen.ToString(), true));
        alarm.FromString("To: S7@alarms.example.com\r\nSubject: Alarm\r\n\r\n<Alarm><ServerID>7</ServerID><Input1>3</Input1><EventType>Motion Detected</EventType></Alarm>\r\n");
        Assert.Equal(7, alarm.ServerId);
        Assert.Equal(3, alarm.Input1);
    }
}

/// <summary>
/// The harness's SOAP client against the device proxy service, which it finds at
/// http://localhost:8000/CommandHandler; started here as the proxy tests start it.
/// </summary>
[Collection("Proxy service")]
public class HarnessProxyTests
{
    [Fact]
    public void SoapClientCreatesAHeartBeatingSessionAndDestroysIt()
    {
        using (var service = new ProxyService(8000, ProxyService.FreePort(), ProxyService.FreePort(), ProxyService.FreePort()))
        {
            // As ctrlProxied creates the session, with the plug-in the user picked.
            var context = new IntegrationContext { Dll = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DevStreamGeneric.dll"), DllType = "DevStreamGeneric.StreamCam",
                Host = "127.0.0.1", Port = 554, UserName = "", Password = "", ExtraValue = "" };
            CommandHandlerClient client = ProxyConnection.CreateClient();
            context.ClientId = client.CreateSessionEx2(context.Dll, context.DllType, context.Host, context.Port, context.UserName, context.Password,
                context.ExtraValue, ProxyConnection.Auth, new SessionSettings { ClientUsage = ClientUsageType.VideoWall }, "");
            Assert.True(Guid.TryParse(context.ClientId, out _));
            string worker = service.WorkerOf(context.ClientId);
            Assert.Contains(worker, service.Workers().Keys);
            Assert.Contains("MidaDex.Devices.ICameraMultipleNumbers", client.GetImplementedInterfaces(context.ClientId));
            client.HeartBeat(context.ClientId);
            client.DeviceConnect(context.ClientId);
            Assert.Contains("<WorkerState>Connected", service.ControllerOf(context.ClientId));
            // The proxy disconnects only for a client whose ProxyClientVersion header names an API tester.
            client.DeviceDisconnect(context.ClientId);
            Assert.DoesNotContain("<WorkerState>Connected", service.ControllerOf(context.ClientId));
            client.Close();

            client = ProxyConnection.CreateClient();
            client.DestroySession(context.ClientId);
            client.Close();
            Assert.True(ProxyService.WaitFor(() => !service.Workers().ContainsKey(worker), 30));
        }
    }
}
