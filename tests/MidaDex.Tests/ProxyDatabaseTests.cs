/*
 * Runs one proxy service over a private copy of SampleData.xml and checks, through REST posts, how
 * it takes servers, devices, users and response actions from that data. ProxyDatabaseFixture
 * rewrites the copy so the Spectrum port, the camera port and the file-store path point at
 * fixtures running in this process. It then starts the service with DataSourceInit naming the
 * copy, and xUnit shares that fixture across the test class. Tests read results back three ways:
 * the controller block of Service.DebugInformation, files the service writes into FileStore, and
 * rows it writes back into the data file. Tests that start a worker end it with DestroyWorkerOf.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Xml.Linq;
using MidaDex.Proxy.Cryptography;
using Xunit;

/// <summary>
/// The proxy service over a copy of the sample data whose servers point at the stand-ins running
/// here (Spectrum server, RTSP camera) and whose file store is a folder of its own.
/// </summary>
public sealed class ProxyDatabaseFixture : IDisposable
{
    /// <summary>
    /// Field initializers run before the constructor body, so both fixtures are listening and their
    /// ports are known by the time the data file is rewritten below.
    /// </summary>
    public readonly SpectrumServerFixture Spectrum = new SpectrumServerFixture();
    public readonly RtspCameraFixture Camera = new RtspCameraFixture();
    public readonly string Data;
    public readonly string FileStore;
    public readonly ProxyService Service;

    public ProxyDatabaseFixture()
    {
        // A fresh GUID keeps each run's folder apart. The data file is the same path plus ".xml",
        // so Dispose can remove the pair. The folder itself is not created here.
        FileStore = Path.Combine(Path.GetTempPath(), "filestore-" + Guid.NewGuid());
        Data = FileStore + ".xml";
        // Plain text replacements on the whole file. The Port element holding 7001 becomes the
        // Spectrum fixture's port. Every "8554" anywhere becomes the camera's port, so a URL such
        // as ":8554/" becomes ":40123/" for a camera on port 40123. The file-store path becomes
        // FileStore.
        File.WriteAllText(Data, File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SampleData.xml"))
            .Replace("<Port>7001</Port>", "<Port>" + Spectrum.Port + "</Port>").Replace("8554", Camera.Port.ToString())
            .Replace("/tmp/midadex-files", FileStore));
        // The shared service gets a free RTMP port; only the bind-failure test passes Start a port
        // already taken.
        Service = Start(ProxyService.FreePort());
    }

    /// <summary>
    /// Starts a service over the same data file. Every port but the RTMP one, which is the third
    /// argument, comes from FreePort.
    /// </summary>
    public ProxyService Start(int rtmpPort)
    {
        return new ProxyService(ProxyService.FreePort(), ProxyService.FreePort(), rtmpPort, ProxyService.FreePort(),
            new Dictionary<string, string> { { "DataSourceInit", Data } });
    }

    /// <summary>The rows of a table as the data file holds them now.</summary>
    public XElement[] Rows(string table)
    {
        // Loads the file anew on each call, so rows the service wrote since the last call are
        // seen. Only direct children of the root with that element name are returned.
        return XDocument.Load(Data).Root.Elements(table).ToArray();
    }

    public void Dispose()
    {
        // The service is stopped before the camera and Spectrum fixtures it talks to and before
        // its data file is deleted.
        Service.Dispose();
        Camera.Dispose();
        Spectrum.Dispose();
        File.Delete(Data);
        // The folder exists only if the service wrote something into it, hence the check.
        if (Directory.Exists(FileStore))
            Directory.Delete(FileStore, true);
    }
}

/// <summary>A service of its own, run apart from the other tests as the proxy tests are.</summary>
[CollectionDefinition("Proxy database", DisableParallelization = true)]
public class ProxyDatabaseCollection
{
}

/// <summary>
/// The proxy's jobs that take their device from the database (DataFactory over DataStore and the
/// XmlDataSource stand-in), from a REST client.
/// </summary>
[Collection("Proxy database")]
public class ProxyDatabaseTests : IClassFixture<ProxyDatabaseFixture>
{
    readonly ProxyDatabaseFixture fixture;
    ProxyService Service { get { return fixture.Service; } }

    public ProxyDatabaseTests(ProxyDatabaseFixture fixture)
    {
        this.fixture = fixture;
    }

    /// <summary>The authInfo of a client: user, password and a third line, encrypted with the proxy's key.</summary>
    static string AuthInfo(string user, string password)
    {
        // The three parts are joined by CRLF before encryption, e.g.
        // "operator\r\noperator123\r\nclient".
        return Crypto.Encrypt(user + "\r\n" + password + "\r\nclient", "<decryption-key>");
    }

    /// <summary>The debug information of the controller that serves the session.</summary>
    string ControllerOf(string session)
    {
        // Finds the session id in the debug XML, then the last Controller tag before it. The
        // result runs from that tag up to, but not including, the id, so assertions only see what
        // the controller lists before its session. A session absent from the XML makes this throw.
        string xml = Service.DebugInformation();
        int client = xml.IndexOf(session);
        int start = xml.LastIndexOf("<Controller>", client);
        return xml.Substring(start, client - start);
    }

    /// <summary>The time of the last tag of an FLV file, in milliseconds.</summary>
    internal static uint LastTagTime(string file)
    {
        // Reads the whole file; an empty or header-only file yields 0.
        byte[] flv = File.ReadAllBytes(file);
        uint last = 0;
        // Tags start at 13, after the 9-byte FLV header and the 4-byte first previous-tag size.
        // Each step skips the 11-byte tag header, the 24-bit big-endian data size at +1..+3 and
        // the 4-byte previous-tag size. A tag with data size 256 at 13 moves the cursor to
        // 13+11+256+4 = 284. The loop stops once fewer than 11 bytes remain.
        for (int at = 13; at + 11 <= flv.Length; at += 11 + (flv[at + 1] << 16 | flv[at + 2] << 8 | flv[at + 3]) + 4)
            last = (uint)(flv[at + 7] << 24 | flv[at + 4] << 16 | flv[at + 5] << 8 | flv[at + 6]);
        return last;
    }

    [Fact]
    public void CreateSessionByServerIdLoadsTheServersPlugInWithItsSettings()
    {
        // An empty authInfo is accepted here. The reply is a JSON string, so the quotes are
        // trimmed to leave the session GUID.
        string session = Service.Post("CreateSession?serverId=2&authInfo=", "{\"ClientUsage\":1}").Trim('"');

        string controller = ControllerOf(session);
        Assert.Contains("<DllTypeName>DevDwSpectrum.DwSpectrum</DllTypeName>", controller);
        // The port shows that the controller took the port the fixture wrote into the data, not
        // the sample's 7001.
        Assert.Contains("<Port>" + fixture.Spectrum.Port + "</Port>", controller);
        Assert.Contains("<ControllerState>WorkerRunning</ControllerState>", controller);
        Service.DestroyWorkerOf(session);
    }

    [Fact]
    public void AnUnknownServerIdIsAnsweredWithAnError()
    {
        // The stopwatch shows the unknown id is answered with an error within five seconds rather
        // than after a long wait.
        var watch = System.Diagnostics.Stopwatch.StartNew();
        Assert.Throws<WebException>(() => Service.Post("CreateSession?serverId=99&authInfo=", "{\"ClientUsage\":1}"));
        Assert.True(watch.Elapsed < TimeSpan.FromSeconds(5));
    }

    [Fact]
    public void AWrongLoginIsRefusedAndAUserOfTheDatabaseIsLetIn()
    {
        // The same user with the wrong password must fail before the right one is let in, so the
        // check depends on the password and not just the user name.
        Assert.Throws<WebException>(() => Service.Post("CreateSession?serverId=1&authInfo=" + AuthInfo("operator", "wrong"), "{\"ClientUsage\":1}"));

        string session = Service.Post("CreateSession?serverId=1&authInfo=" + AuthInfo("operator", "operator123"), "{\"ClientUsage\":1}").Trim('"');
        Assert.True(Guid.TryParse(session, out _));
        Service.DestroyWorkerOf(session);
    }

    [Fact]
    public void CreateSessionExTakesThePlugInOfTheServerType()
    {
        // Host, port and credentials come in the query instead of from a server row;
        // serverTypeId=2 alone chooses the plug-in.
        string session = Service.Post("CreateSessionEx?serverTypeId=2&host=127.0.0.1&port=" + fixture.Spectrum.Port +
            "&userName=admin&password=admin123&extraValue=&authInfo=", "{\"ClientUsage\":1}").Trim('"');

        string controller = ControllerOf(session);
        Assert.Contains("<DllTypeName>DevDwSpectrum.DwSpectrum</DllTypeName>", controller);
        Assert.Contains("<ControllerState>WorkerRunning</ControllerState>", controller);
        Service.DestroyWorkerOf(session);
    }

    [Fact]
    public void AMulticastSessionByDeviceIdShowsTheDevicesCameraAtTheQualityOfItsSettings()
    {
        // No body and an empty authInfo: camera number and quality must come from device 1's
        // settings in the data.
        string session = Service.Post("CreateMulticastVideoSession?deviceId=1&authInfo=").Trim('"');
        Service.Post("StartMultiCastVideoSession?clientId=" + session + "&deviceId=1");

        string controller = ControllerOf(session);
        Assert.Contains("<DllTypeName>DevStreamGeneric.StreamCam</DllTypeName>", controller);
        Assert.Contains("CameraLive", controller);
        Assert.Contains("<Input1>1</Input1>", controller);
        Assert.Contains("<CameraQuality>High</CameraQuality>", controller);

        // A second session of the device joins the first one's worker and plays to its viewer.
        string second = Service.Post("CreateMulticastVideoSession?deviceId=1&authInfo=").Trim('"');
        // Starting the second session makes it join the running worker instead of getting its own,
        // which the next assertion checks.
        Service.Post("StartMultiCastVideoSession?clientId=" + second + "&deviceId=1");
        Assert.Equal(Service.WorkerOf(session), Service.WorkerOf(second));
        // ffmpeg decodes one frame of the second session's video into the null muxer. Only an exit
        // code of 0 within 30 seconds counts as played, and a viewer still running is killed so it
        // does not outlive the test.
        var viewer = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("ffmpeg", "-v error -nostdin -i rtmp://127.0.0.1:" +
            Service.RtmpPort + "/" + ProxyMediaTests.Application() + "/video:" + second + " -frames:v 1 -f null -") { UseShellExecute = false });
        bool played = viewer.WaitForExit(30000) && viewer.ExitCode == 0;
        if (!viewer.HasExited)
            viewer.Kill();
        Assert.True(played, Service.Output.ToString());
        // Both sessions share this worker, so one call ends it for both.
        Service.DestroyWorkerOf(session);
    }

    [Fact]
    public void ARecorderSessionRecordsTheDurationOfItsActionIntoTheFileStore()
    {
        // The pre-alarm test's 1_2.flv for responseActionId 2 shows the second number follows the
        // action and the first the event record.
        string file = Path.Combine(fixture.FileStore, "1_1.flv");

        Service.Post("CreateRecorderSession?responseActionId=1&eventRecordId=1&authInfo=");

        // Four seconds of the stream camera (the action's Rec settings), then the file is closed and
        // its client leaves.
        Assert.Contains("<Location>" + file + "</Location>", Service.DebugInformation());
        // The file's path leaves the debug information once the recording has closed. Waiting for
        // that keeps LastTagTime from reading a file that is still growing.
        Assert.True(ProxyService.WaitFor(() => !Service.DebugInformation().Contains(file), 15), Service.Output.ToString());
        // The last tag must fall within half a second of four seconds: 3500 to 4500 ms.
        Assert.InRange(LastTagTime(file), 3500u, 4500u);
    }

    [Fact]
    public void ARecorderSessionWithPreAlarmPlaysTheCameraBackFromBeforeTheEvent()
    {
        string file = Path.Combine(fixture.FileStore, "1_2.flv");

        Service.Post("CreateRecorderSession?responseActionId=2&eventRecordId=1&authInfo=");

        Assert.Contains("CameraPlayback", Service.DebugInformation());
        // File.Exists comes first because LastTagTime throws on a missing file. Polling then waits
        // until 2500 ms of video has been written.
        Assert.True(ProxyService.WaitFor(() => File.Exists(file) && LastTagTime(file) >= 2500, 15), Service.Output.ToString());
    }

    [Fact]
    public void ReferenceShotsLandInTheDataFile()
    {
        string session = Service.Post("CreateMulticastVideoSession?deviceId=1&authInfo=").Trim('"');
        Service.Post("StartMultiCastVideoSession?clientId=" + session + "&deviceId=1");
        // Retries while the call fails with a WebException, since the worker may not have a
        // picture to save right after it starts.
        Assert.True(ProxyService.WaitFor(() =>
        {
            try { Service.Post("CameraSaveRefShot?sessionId=" + session + "&deviceId=1&settingNumber=5"); return true; }
            catch (WebException) { return false; }
        }, 10));
        // Saving a new reference shot takes the next setting number, giving the 6 checked below.
        Service.Post("CameraSaveNewRefShot?sessionId=" + session + "&deviceId=1&isDefault=false");

        XElement[] shots = fixture.Rows("DeviceSettings").Where(s => (string)s.Element("DeviceID") == "1").ToArray();
        // The order is the order the rows appear in the data file.
        Assert.Equal(new[] { "5", "6" }, shots.Select(s => (string)s.Element("SettingNumber")));
        byte[] jpeg = Convert.FromBase64String((string)shots[0].Element("Setting"));
        // 0xFF 0xD8 is the JPEG start-of-image marker, so the Setting column holds base64 of a
        // JPEG.
        Assert.Equal(new byte[] { 0xFF, 0xD8 }, jpeg.Take(2));
        Service.DestroyWorkerOf(session);
    }

    [Fact]
    public void ANotificationActionSendsItsTemplateToItsUsersAndAuditsItOnTheEvent()
    {
        Service.Post("CreateRecorderSession?responseActionId=3&eventRecordId=1&authInfo=");

        // No plug-in of the build sends messages, so the audit record says that sending failed.
        XElement audit = fixture.Rows("EventRecord").Single(r => (string)r.Element("EventRecordTypeID") == "41");
        Assert.Equal("1", (string)audit.Element("EventID"));
        Assert.StartsWith("Message failed to send to users. Recipients: operator,", (string)audit.Element("Details"));
    }

    [Fact]
    public void AServiceThatCannotOpenItsRtmpPortRaisesASystemAlarmIntoTheData()
    {
        // Port 0 lets the system pick a free port, which the listener then holds so the new
        // service cannot bind it.
        var rtmp = new TcpListener(IPAddress.Any, 0);
        rtmp.Start();
        try
        {
            // The second service over the same data fails to start and throws instead of
            // returning.
            Assert.Throws<WebException>(() => fixture.Start(((IPEndPoint)rtmp.LocalEndpoint).Port));
        }
        finally
        {
            // Stopped in finally so the port is freed even when the assertion fails.
            rtmp.Stop();
        }

        // Exactly one Event row of this type and exactly one record for it, holding the
        // bind-failure text.
        XElement alarm = fixture.Rows("Event").Single(e => (string)e.Element("EventTypeID") == "2");
        XElement record = fixture.Rows("EventRecord").Single(r => (string)r.Element("EventID") == (string)alarm.Element("EventID"));
        Assert.Equal("The proxy service failed to start. The service was unable to bind to the RTMP port", (string)record.Element("Details"));
    }
}
