/*
 * Starts the proxy service as a separate mono-service process in a private temporary folder and
 * drives it from xUnit tests over REST, SOAP and its trace port. ProxyService copies the test
 * build's files and writes MidaDex.exe.config from the shipped App.config with chosen ports and
 * overrides. It also writes a worker config pointed at the worker port, then polls ConnectionTest
 * until the service answers. Tests read session, worker and controller state back by text search
 * in GetDebugInformation output, and they find worker processes by scanning /proc. ProxyFixture
 * shares one service across the "Proxy service" collection, while ProxyThresholdTests also starts
 * one of its own.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml.Linq;
using MidaDex.Services;
using Xunit;

/// <summary>
/// The device proxy service (018) started as its README says, with mono-service, from a folder of
/// its own holding the build's files and its shipped config with the given settings. The service
/// kills every DeviceProxyWorker at its start, so its tests run alone.
/// </summary>
public sealed class ProxyService : IDisposable
{
    /// <summary>
    /// The mono-service process. Dispose sends it SIGTERM and waits for it, and the constructor
    /// kills it itself if startup fails.
    /// </summary>
    readonly Process service;
    /// <summary>
    /// Guid-named per instance, so two services do not share config, lock file or played.wav.
    /// Workers also matches command lines against this path.
    /// </summary>
    readonly string folder;
    /// <summary>
    /// Set only once the process has started; Get and Post append their call to it.
    /// </summary>
    public readonly string Rest;
    public readonly int HttpPort;
    /// <summary>What the service and its workers wrote, for a failing test to show.</summary>
    public readonly StringBuilder Output = new StringBuilder();

    public readonly int RtmpPort;
    /// <summary>What the workers play on the sound card stand-in.</summary>
    public readonly string Played;

    /// <summary>
    /// The service on free loopback ports, its trace on the given one.
    /// </summary>
    public ProxyService(int tracePort, IDictionary<string, string> settings = null)
        : this(FreePort(), FreePort(), FreePort(), tracePort, settings)
    {
    }

    /// <summary>
    /// Binding port 0 lets the OS pick an unused loopback port, which is read back. The listener is
    /// stopped before returning, so the port is unbound when the caller uses it.
    /// </summary>
    public static int FreePort()
    {
        var probe = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        return port;
    }

    /// <summary>The folder of the parts and stubs/, above the test assembly's.</summary>
    internal static string Root()
    {
        // Walks up one parent at a time from the test assembly folder until a folder holding
        // 018_MidaDex is found. Both shipped configs are read from there.
        string root = AppDomain.CurrentDomain.BaseDirectory;
        while (!Directory.Exists(Path.Combine(root, "018_MidaDex")))
            root = Path.GetDirectoryName(root);
        return root;
    }

    /// <summary>
    /// Builds the folder, writes both configs, starts the process and blocks until the REST
    /// endpoint answers. It gives up after 30 s or once the process has exited.
    /// </summary>
    public ProxyService(int httpPort, int workerPort, int rtmpPort, int tracePort, IDictionary<string, string> settings = null)
    {
        HttpPort = httpPort;
        RtmpPort = rtmpPort;
        string bin = AppDomain.CurrentDomain.BaseDirectory;
        string root = Root();
        folder = Path.Combine(Path.GetTempPath(), "proxy-" + Guid.NewGuid());
        Directory.CreateDirectory(folder);
        // Only files with these extensions are copied, flat from the test output folder;
        // subfolders are not copied.
        foreach (string file in Directory.GetFiles(bin).Where(f => new[] { ".dll", ".exe", ".so", ".xml", ".config" }.Contains(Path.GetExtension(f))))
            File.Copy(file, Path.Combine(folder, Path.GetFileName(file)));

        XDocument config = XDocument.Load(Path.Combine(root, "018_MidaDex", "App.config"));
        var all = new Dictionary<string, string>
        {
            { "HTTPPort", httpPort.ToString() }, { "WorkerPort", workerPort.ToString() },
            { "RtmpPort", rtmpPort.ToString() }, { "TracePort", tracePort.ToString() }
        };
        // Caller settings are applied after the four port keys into the same dictionary, so they
        // can override ports too. A null settings argument means no overrides.
        foreach (var setting in settings ?? new Dictionary<string, string>())
            all[setting.Key] = setting.Value;
        // Each key must already exist exactly once as an add element under appSettings, because
        // Single throws on a missing or duplicated key. A setting the shipped config lacks
        // therefore cannot be introduced this way.
        foreach (var setting in all)
            config.Root.Element("appSettings").Elements("add").Single(e => (string)e.Attribute("key") == setting.Key).SetAttributeValue("value", setting.Value);
        // MidaDex.exe.config is the name the runtime looks for beside MidaDex.exe.
        config.Save(Path.Combine(folder, "MidaDex.exe.config"));
        string worker = File.ReadAllText(Path.Combine(root, "004_DeviceProxyWorker", "App.config"));
        File.WriteAllText(Path.Combine(folder, "DeviceProxyWorker.exe.config"), worker.Replace("127.0.0.1:8002/", "127.0.0.1:" + workerPort + "/"));

        // --no-daemon keeps the service in this process, so its output can be redirected and its
        // Id signalled. -l puts the lock file inside the private folder. WINMM_OUT_FILE is set in
        // the service's environment, and Played keeps the same path.
        service = Process.Start(new ProcessStartInfo("mono-service", "--no-daemon -l:" + Path.Combine(folder, "lock") + " MidaDex.exe")
        {
            UseShellExecute = false,
            WorkingDirectory = folder,
            RedirectStandardOutput = true,
            RedirectStandardError = true,
            EnvironmentVariables = { ["WINMM_OUT_FILE"] = Played = Path.Combine(folder, "played.wav") }
        });
        // Output and error lines arrive on separate background threads, so both handlers lock
        // Output while appending.
        service.OutputDataReceived += (s, e) => { lock (Output) Output.AppendLine(e.Data); };
        service.ErrorDataReceived += (s, e) => { lock (Output) Output.AppendLine(e.Data); };
        service.BeginOutputReadLine();
        service.BeginErrorReadLine();
        Rest = "http://127.0.0.1:" + httpPort + "/RESTCommandHandler/";
        var watch = Stopwatch.StartNew();
        // Polls ConnectionTest on the service's own HTTP port every 250 ms, and any successful
        // reply ends the loop. A WebException is retried while under 30 s with the process alive.
        // Otherwise the process is killed, the folder deleted and the exception rethrown, because
        // a throwing constructor never reaches Dispose.
        while (true)
        {
            try
            {
                Get("ConnectionTest?host=127.0.0.1&port=" + httpPort);
                break;
            }
            catch (WebException) when (watch.Elapsed < TimeSpan.FromSeconds(30) && !service.HasExited)
            {
                Thread.Sleep(250);
            }
            catch (WebException)
            {
                // A service that did not start in time is stopped; its folder goes.
                if (!service.HasExited)
                    service.Kill();
                Directory.Delete(folder, true);
                throw;
            }
        }
    }

    /// <summary>
    /// A non-success HTTP status surfaces as WebException, which the tests use to detect refusals.
    /// </summary>
    public string Get(string call)
    {
        using (var client = new WebClient())
            return client.DownloadString(Rest + call);
    }

    /// <summary>
    /// The POST calls carry a JSON body (Mono's WCF fails on an empty one).
    /// </summary>
    public string Post(string call, string body = "{}")
    {
        using (var client = new WebClient())
        {
            client.Headers[HttpRequestHeader.ContentType] = "application/json";
            return client.UploadString(Rest + call, body);
        }
    }

    /// <summary>
    /// A call on the SOAP endpoint from a client that names itself an API tester in the
    /// ProxyClientVersion header.
    /// </summary>
    public string Soap(string operation, string sessionId, string arguments = "")
    {
        // The envelope is built by concatenation. sessionId and arguments are inserted as given,
        // so arguments must be ready-made XML elements for the operation.
        using (var client = new WebClient())
        {
            client.Headers[HttpRequestHeader.ContentType] = "text/xml; charset=utf-8";
            client.Headers["SOAPAction"] = "\"http://tempuri.org/ICommandHandler/" + operation + "\"";
            return client.UploadString("http://127.0.0.1:" + HttpPort + "/CommandHandler",
                "<s:Envelope xmlns:s=\"http://schemas.xmlsoap.org/soap/envelope/\" xmlns:i=\"http://www.w3.org/2001/XMLSchema-instance\"><s:Header><ProxyClientVersion xmlns=\"\">API 1.0</ProxyClientVersion></s:Header>" +
                "<s:Body><" + operation + " xmlns=\"http://tempuri.org/\"><sessionId>" + sessionId + "</sessionId>" + arguments + "</" + operation + "></s:Body></s:Envelope>");
        }
    }

    /// <summary>
    /// Calls CreateSessionEx2 with fixed credentials and a ClientUsage JSON body. The reply is a
    /// JSON string, so trimming the quotes leaves the bare session id. The threshold test passes
    /// clientUsage 0 for its alarm session.
    /// </summary>
    public string CreateSession(int spectrumPort, string dll = "DevDwSpectrum.dll", string type = "DevDwSpectrum.DwSpectrum", int clientUsage = 1)
    {
        return Post("CreateSessionEx2?dllFileName=" + dll + "&dllTypeName=" + type + "&host=127.0.0.1&port=" + spectrumPort +
            "&userName=admin&password=admin123&extraValue=&authInfo=&urlTemplate=", "{\"ClientUsage\":" + clientUsage + "}").Trim('"');
    }

    public string DebugInformation()
    {
        // The debug XML comes back inside a JSON string. Turning \r\n into newlines, dropping \t
        // and turning \/ into / gives text the tag searches below can match.
        return Post("GetDebugInformation?username=operator&password=operator123").Replace("\\r\\n", "\n").Replace("\\t", "").Replace("\\/", "/");
    }

    /// <summary>
    /// The id of the worker that serves the session, from the debug information.
    /// </summary>
    public string WorkerOf(string session)
    {
        string xml = DebugInformation();
        // Uses text search, not XML parsing: it finds the session id, then the nearest
        // <WorkerGuid> before it, and takes 36 characters, the length of a hyphenated Guid. This
        // depends on the debug output placing a worker's WorkerGuid before its clients' ids.
        int client = xml.IndexOf(session);
        int start = xml.LastIndexOf("<WorkerGuid>", client) + "<WorkerGuid>".Length;
        return xml.Substring(start, 36);
    }

    /// <summary>
    /// The debug information of the controller that serves the session.
    /// </summary>
    public string ControllerOf(string session)
    {
        string xml = DebugInformation();
        int client = xml.IndexOf(session);
        // The result runs from the last <Controller> before the session id up to the next
        // </Controller> after it, without the closing tag.
        int start = xml.LastIndexOf("<Controller>", client);
        return xml.Substring(start, xml.IndexOf("</Controller>", client) - start);
    }

    public void DestroyWorkerOf(string session)
    {
        Post("DestroyWorker?workerId=" + WorkerOf(session));
    }

    /// <summary>
    /// The worker processes of this service, by the worker id they were started with.
    /// </summary>
    public Dictionary<string, Process> Workers()
    {
        var workers = new Dictionary<string, Process>();
        // Reads the cmdline of each numeric /proc entry, with its NUL separators turned into
        // spaces. Only processes naming this instance's DeviceProxyWorker.exe are kept, so workers
        // of other services are ignored.
        foreach (string proc in Directory.GetDirectories("/proc"))
        {
            int pid;
            string commandLine;
            if (!int.TryParse(Path.GetFileName(proc), out pid))
                continue;
            // A process can exit between listing and reading, so a failed read just skips the
            // entry.
            try { commandLine = File.ReadAllText(Path.Combine(proc, "cmdline")).Replace('\0', ' '); }
            catch (Exception) { continue; }
            if (!commandLine.Contains(Path.Combine(folder, "DeviceProxyWorker.exe")))
                continue;
            // The key is the 36 characters after /sessionid:. GetProcessById throws
            // ArgumentException when that process has already gone, and such an entry is skipped.
            int start = commandLine.IndexOf("/sessionid:") + "/sessionid:".Length;
            try { workers[commandLine.Substring(start, 36)] = Process.GetProcessById(pid); }
            catch (ArgumentException) { }
        }
        return workers;
    }

    /// <summary>
    /// Checks the condition every 250 ms until it holds or more than the given seconds have passed,
    /// and it always checks at least once. Side effects inside the condition, such as heartbeats or
    /// session creation, repeat on every try.
    /// </summary>
    public static bool WaitFor(Func<bool> condition, int seconds)
    {
        var watch = Stopwatch.StartNew();
        while (!condition())
        {
            if (watch.Elapsed > TimeSpan.FromSeconds(seconds))
                return false;
            Thread.Sleep(250);
        }
        return true;
    }

    /// <summary>
    /// Uses the kill command rather than Process.Kill, so mono-service gets SIGTERM and can stop
    /// the service itself; after 20 s it is force-killed. Workers still found under this folder are
    /// killed before the folder is deleted.
    /// </summary>
    public void Dispose()
    {
        // SIGTERM: mono-service stops the service, which closes its workers.
        Process.Start("kill", service.Id.ToString()).WaitForExit();
        if (!service.WaitForExit(20000))
            service.Kill();
        // InvalidOperationException covers a worker that exited between being found and being
        // killed.
        foreach (Process worker in Workers().Values)
            try { worker.Kill(); } catch (InvalidOperationException) { }
        Directory.Delete(folder, true);
    }
}

/// <summary>The video-management stand-in and the service with its shipped settings.</summary>
public sealed class ProxyFixture : IDisposable
{
    /// <summary>
    /// One instance serves every test in the collection, so each test destroys the workers it
    /// created.
    /// </summary>
    public readonly SpectrumServerFixture Spectrum = new SpectrumServerFixture();
    /// <summary>
    /// The trace goes to port 16046, which TheTraceReachesATcpTraceClient connects to directly.
    /// </summary>
    public readonly ProxyService Service = new ProxyService(16046, new Dictionary<string, string> { { "BlockedWorkersTimeout", "1" } });

    public void Dispose()
    {
        Service.Dispose();
        Spectrum.Dispose();
    }
}

/// <summary>
/// Both test classes join this collection, so they share one ProxyFixture and do not run beside
/// tests of other collections.
/// </summary>
[CollectionDefinition("Proxy service", DisableParallelization = true)]
public class ProxyServiceCollection : ICollectionFixture<ProxyFixture>
{
}

[Collection("Proxy service")]
public class ProxyTests
{
    readonly ProxyFixture fixture;
    ProxyService Service { get { return fixture.Service; } }

    public ProxyTests(ProxyFixture fixture)
    {
        this.fixture = fixture;
    }

    string NewSession()
    {
        return Service.CreateSession(fixture.Spectrum.Port);
    }

    string WorkerOf(string session)
    {
        return Service.WorkerOf(session);
    }

    [Fact]
    public void CreateSessionEx2StartsAWorkerThatLoadsThePlugIn()
    {
        // The session id must parse as a Guid, and its worker must be a live process. The worker
        // is destroyed at the end, so later tests on the shared service do not see it.
        string session = NewSession();

        Assert.True(Guid.TryParse(session, out _));
        string worker = WorkerOf(session);
        Assert.Contains(worker, Service.Workers().Keys);
        // The controller runs only once its worker loaded the plug-in's type.
        Assert.Contains("<ControllerState>WorkerRunning</ControllerState>", Service.DebugInformation());
        Service.Post("DestroyWorker?workerId=" + worker);
    }

    [Fact]
    public void GetImplementedInterfacesListsThePlugInsInterfaces()
    {
        string session = NewSession();

        string interfaces = Service.Get("GetImplementedInterfaces?clientGuid=" + session);

        Assert.Contains("\"MidaDex.Devices.ICamera\"", interfaces);
        Assert.Contains("\"MidaDex.Devices.IDeviceConfigurationGet\"", interfaces);
        Assert.DoesNotContain("StreamCam", interfaces);
        Service.Post("DestroyWorker?workerId=" + WorkerOf(session));
    }

    [Fact]
    public void HeartBeatKeepsASessionThatWithoutHeartbeatsIsClosedAfterItsGracePeriod()
    {
        string kept = NewSession();
        string left = NewSession();
        string keptWorker = WorkerOf(kept), leftWorker = WorkerOf(left);

        // A client's heartbeat lapses after 30 s; its worker goes after the 10 s grace period.
        Assert.True(ProxyService.WaitFor(() =>
        {
            // Each poll heartbeats only the kept session, so only the other one ages out. 70 s
            // leaves room beyond those 40 s for detection and for the process to exit.
            Service.Post("HeartBeat?sessionId=" + kept);
            return !Service.Workers().ContainsKey(leftWorker);
        }, 70));

        Assert.Contains(keptWorker, Service.Workers().Keys);
        Assert.Contains(kept, Service.DebugInformation());
        Service.Post("DestroyWorker?workerId=" + keptWorker);
    }

    [Fact]
    public void DestroySessionEndsTheWorkerProcess()
    {
        string session = NewSession();
        string worker = WorkerOf(session);
        Assert.Contains(worker, Service.Workers().Keys);

        // The worker ends asynchronously, so its process is polled for up to 30 s before the debug
        // information is checked.
        Service.Post("DestroySession?sessionId=" + session);

        Assert.True(ProxyService.WaitFor(() => !Service.Workers().ContainsKey(worker), 30));
        Assert.DoesNotContain(session, Service.DebugInformation());
    }

    [Fact]
    public void DestroyWorkerEndsTheWorkerProcess()
    {
        string session = NewSession();
        string workerId = WorkerOf(session);
        Assert.Contains(workerId, Service.Workers().Keys);

        Service.Post("DestroyWorker?workerId=" + workerId);

        Assert.True(ProxyService.WaitFor(() => !Service.Workers().ContainsKey(workerId), 20));
        Assert.DoesNotContain(workerId, Service.DebugInformation());
    }

    [Fact]
    public void GetDebugInformationNeedsAUserOfTheDatabase()
    {
        string session = NewSession();

        string xml = Service.DebugInformation();
        // A wrong password must be answered with a message body, not an HTTP error, because Post
        // would throw on an error status.
        string refused = Service.Post("GetDebugInformation?username=operator&password=wrong");

        Assert.Contains("<HTTPPort>" + Service.HttpPort + "</HTTPPort>", xml);
        Assert.Contains("<ClientGuid>" + session + "</ClientGuid>", xml);
        Assert.Contains("<DllTypeName>DevDwSpectrum.DwSpectrum</DllTypeName>", xml);
        // The password given in CreateSession must not appear in the debug information.
        Assert.DoesNotContain("admin123", xml);
        Assert.Contains("Invalid username or password", refused);
        Assert.DoesNotContain("Controllers", refused);
        Service.Post("DestroyWorker?workerId=" + WorkerOf(session));
    }

    [Fact]
    public void ConnectionTestTriesTcpThenPing()
    {
        // A port just released by FreePort has no listener, so the TCP attempt fails while ping to
        // loopback succeeds, giving 1.
        int closed = ProxyService.FreePort();

        Assert.Equal("0", Service.Get("ConnectionTest?host=127.0.0.1&port=" + Service.HttpPort));   // FullConnection
        Assert.Equal("1", Service.Get("ConnectionTest?host=127.0.0.1&port=" + closed));             // PingTestOnly
    }

    [Fact]
    public void DeviceTimeoutIsSetAndReadThroughTheWorker()
    {
        string session = NewSession();

        // The timeout makes a round trip through the worker: it is set by POST and read back by
        // GET as the text 7.
        Service.Post("SetDeviceTimeout?sessionId=" + session + "&timeout=7");

        Assert.Equal("7", Service.Get("GetDeviceTimeout?sessionId=" + session));
        Service.Post("DestroyWorker?workerId=" + WorkerOf(session));
    }

    [Fact]
    public void DeviceConnectAndDisconnectFromAnApiTesterSetTheWorkerState()
    {
        string session = NewSession();

        // Connect and disconnect go over SOAP with the API 1.0 ProxyClientVersion header.
        // ControllerOf takes a snapshot of the controller's debug text after each call.
        Service.Soap("DeviceConnect", session);
        string connected = Service.ControllerOf(session);
        Service.Soap("DeviceDisconnect", session);
        string disconnected = Service.ControllerOf(session);

        Assert.Contains("<WorkerState>Connected", connected);
        Assert.DoesNotContain("<WorkerState>Connected", disconnected);
        Service.Post("DestroyWorker?workerId=" + WorkerOf(session));
    }

    [Fact]
    public void DeviceConfigGetReturnsThePlugInsDeviceConfiguration()
    {
        string session = NewSession();
        // Here the device is connected over REST. The configuration returned must carry the device
        // server's own port.
        Service.Post("DeviceConnect?sessionId=" + session);

        string xml = Service.Get("DeviceConfigGet?sessionId=" + session).Replace("\\/", "/");

        Assert.Contains("<ArrayOfDeviceConfiguration", xml);
        Assert.Contains("<Port>" + fixture.Spectrum.Port + "</Port>", xml);
        Assert.Contains("<Name>Lobby</Name>", xml);
        Service.Post("DestroyWorker?workerId=" + WorkerOf(session));
    }

    [Theory]
    [InlineData("NoSuchPlugIn.dll", "DevDwSpectrum.DwSpectrum")]
    [InlineData("DevDwSpectrum.dll", "DevDwSpectrum.NoSuchType")]
    public void AWrongPlugInIsAnsweredWithAnError(string dll, string type)
    {
        // Worker ids present before the call. Afterwards no new one may remain, so a failed
        // plug-in load must also end the worker it spawned.
        var before = Service.Workers().Keys.ToList();
        var watch = Stopwatch.StartNew();

        var error = Assert.Throws<WebException>(() => Service.CreateSession(fixture.Spectrum.Port, dll, type));

        Assert.Equal(HttpStatusCode.InternalServerError, ((HttpWebResponse)error.Response).StatusCode);
        // The 500 answer must arrive within 20 s rather than after a long hang.
        Assert.True(watch.Elapsed < TimeSpan.FromSeconds(20));
        Assert.True(ProxyService.WaitFor(() => !Service.Workers().Keys.Except(before).Any(), 20));
    }

    [Fact]
    public void TheTraceReachesATcpTraceClient()
    {
        var lines = new BlockingCollection<string>();
        using (var client = new TcpTraceClient())
        {
            client.Received += (s, e) => lines.Add(e.Message);
            // Connects to the trace port ProxyFixture configured; the greeting must start with
            // 220.
            Assert.StartsWith("220", client.Connect("127.0.0.1", 16046));

            // A failing session creation still logs its spawn line. Lines are drained until one
            // contains "Spawning session" or 10 s pass without a line, and that line must name the
            // default type.
            Assert.Throws<WebException>(() => Service.CreateSession(fixture.Spectrum.Port, "NoSuchPlugIn.dll"));

            string line;
            while (lines.TryTake(out line, 10000) && !line.Contains("Spawning session")) { }
            Assert.Contains("DllType=DevDwSpectrum.DwSpectrum", line);
        }
    }
}

/// <summary>
/// The service with the CPU threshold on: end users are refused above 90 % of the processors.
/// </summary>
[Collection("Proxy service")]
public class ProxyThresholdTests
{
    readonly ProxyFixture fixture;

    public ProxyThresholdTests(ProxyFixture fixture)
    {
        this.fixture = fixture;
    }

    [Fact]
    public void ANewSessionIsRefusedWhileTheCpuLimitIsExceeded()
    {
        // A separate service on a free trace port, so the thresholds apply only to it. It still
        // uses the fixture's device server.
        using (var service = new ProxyService(ProxyService.FreePort(), new Dictionary<string, string>
        {
            { "EnableCPUThresholdLimits", "true" }, { "MaxCPUEndUser", "90" }, { "MaxCPUVideowall", "99" }, { "MaxCPUAlarms", "100" },
            { "UpdateMonitor", "1000" }
        }))
        {
            bool spinning = true;
            // Two busy-spinning threads per processor push CPU use toward 100 %. Each one loops
            // until the spinning flag is cleared.
            var load = Enumerable.Range(0, Environment.ProcessorCount * 2).Select(i => new Thread(() => { while (spinning) { } })).ToList();
            load.ForEach(t => t.Start());
            try
            {
                // The monitor reports the limit once it has been exceeded for 10 s.
                Assert.True(ProxyService.WaitFor(() =>
                {
                    // Each try creates a session and destroys its worker at once, and a
                    // WebException means refusals have begun. The ClientUsage 0 session that
                    // follows must still succeed under the same load.
                    try { service.DestroyWorkerOf(service.CreateSession(fixture.Spectrum.Port)); return false; }
                    catch (WebException) { return true; }
                }, 40));
                // Alarm processing has a limit of its own, which the processors never pass.
                service.DestroyWorkerOf(service.CreateSession(fixture.Spectrum.Port, clientUsage: 0));
            }
            finally
            {
                // The load is stopped in finally even when an assertion fails, and the threads are
                // joined before the recovery check.
                spinning = false;
                load.ForEach(t => t.Join());
            }

            // This is the reverse of the first wait: within 40 s of the load ending, a session
            // must be accepted again.
            Assert.True(ProxyService.WaitFor(() =>
            {
                try { service.DestroyWorkerOf(service.CreateSession(fixture.Spectrum.Port)); return true; }
                catch (WebException) { return false; }
            }, 40));
        }
    }
}
