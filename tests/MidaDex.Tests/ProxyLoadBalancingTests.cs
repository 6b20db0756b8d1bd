/*
 * Checks load balancing between two proxy services in one process. SqlServerFixture runs a Python
 * script as the shared load-balancing database on a free port and builds its connection string.
 * The test starts service a, which excludes the StreamCam plug-in type from its own new workers,
 * and service b, which excludes nothing, both pointed at that database. Two sessions on a for the
 * same camera share one worker. Moving one session to camera 2 needs a new worker, which then
 * appears on b while its viewer still plays from a's RTMP port for over a minute. A timer sends
 * heartbeats for both sessions during that minute.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Xunit;

/// <summary>The SQL Server stand-in of load balancing (stubs/SqlServer) on a free port.</summary>
public sealed class SqlServerFixture : IDisposable
{
    /// <summary>
    /// The database process, killed in Dispose.
    /// </summary>
    readonly Process server;
    public readonly int Port;

    public SqlServerFixture()
    {
        // StartStandIn starts the script and hands back the port it listens on. The output is read
        // to its end on a background thread so the redirected pipe never fills and blocks the
        // script, and so the thread cannot keep the test run alive.
        server = SpectrumServerFixture.StartStandIn("SqlServer", "sql_server.py", out Port);
        // It prints a line for each call.
        new Thread(() => server.StandardOutput.ReadToEnd()) { IsBackground = true }.Start();
    }

    public string ConnectionString
    {
        // "Data Source=host,port" is the comma form of server and port, and Enlist=false keeps
        // connections out of any ambient transaction.
        get { return "Data Source=127.0.0.1," + Port + ";Initial Catalog=Proxy;User ID=proxy;Password=proxy;Enlist=false"; }
    }

    public void Dispose()
    {
        // Killed, then awaited, so the process is gone before the next fixture starts another on a
        // free port.
        server.Kill();
        server.WaitForExit();
    }
}

/// <summary>Two services with load balancing, run apart from the other tests.</summary>
[CollectionDefinition("Proxy load balancing", DisableParallelization = true)]
public class ProxyLoadBalancingCollection
{
}

/// <summary>
/// Two proxy services on this machine, each from its own folder and on its own ports, share the
/// SQL Server stand-in; the first leaves the stream camera's new workers to the other.
/// </summary>
[Collection("Proxy load balancing")]
public class ProxyLoadBalancingTests
{
    static Dictionary<string, string> Settings(SqlServerFixture sql, string host, string excluded)
    {
        return new Dictionary<string, string>
        {
            { "ProxyLoadBalancingEnabled", "true" }, { "LoadBalancingDataSource", sql.ConnectionString },
            { "InterProxyHost", host }, { "InterProxyPort", ProxyService.FreePort().ToString() },
            { "LoadBalancingExcludeRule", excluded }
        };
    }

    [Fact]
    public void ASessionThatLeavesASharedCameraRunsOnTheOtherProxyAndPlaysToItsViewer()
    {
        // The using blocks dispose in reverse order: b, a, camera, then the database process.
        using (var sql = new SqlServerFixture())
        using (var camera = new RtspCameraFixture())
        using (var a = new ProxyService(ProxyService.FreePort(), Settings(sql, "127.0.0.1", "DevStreamGeneric.StreamCam")))
        using (var b = new ProxyService(ProxyService.FreePort(), Settings(sql, "localhost", "")))
        {
            // SOAP body parameters: deviceId -1 and an args string array carrying
            // Resolution=320x240, in the serialization arrays namespace.
            string resolution = "<deviceId>-1</deviceId><args xmlns:a=\"http://schemas.microsoft.com/2003/10/Serialization/Arrays\"><a:string>Resolution=320x240</a:string></args>";
            var sessions = new List<string>();
            for (int i = 0; i < 2; i++)
            {
                // The RTSP URL goes in extraValue, escaped for the query string, with an empty
                // urlTemplate.
                string session = a.Post("CreateSessionEx2?dllFileName=DevStreamGeneric.dll&dllTypeName=DevStreamGeneric.StreamCam&host=127.0.0.1&port=" + camera.Port +
                    "&userName=&password=&extraValue=" + Uri.EscapeDataString("rtsp://127.0.0.1:" + camera.Port + "/camera{#}") + "&authInfo=&urlTemplate=", "{\"ClientUsage\":1}").Trim('"');
                a.Soap("SetCameraNumber", session, "<cameraNumber>1</cameraNumber><eventRecordId i:nil=\"true\"/>" + resolution);
                a.Soap("CameraStartLive", session, "<eventRecordId i:nil=\"true\"/>" + resolution);
                sessions.Add(session);
            }
            string moved = sessions[1];
            // Before the switch both sessions run on one worker of a.
            Assert.Equal(a.WorkerOf(sessions[0]), a.WorkerOf(moved));

            // Switching the second session to camera 2 is what starts a new worker, and the
            // exclude rule sends it to b.
            a.Soap("SetCameraNumber", moved, "<cameraNumber>2</cameraNumber><eventRecordId i:nil=\"true\"/>" + resolution);

            // WorkerOf is read after the switch, so it names the new worker, which b must list.
            Assert.Contains(a.WorkerOf(moved), b.Workers().Keys);
            string file = Path.Combine(Path.GetTempPath(), "balanced-" + Guid.NewGuid() + ".flv");
            // Posts a heartbeat for both sessions at once and then every 10 seconds while the
            // viewer runs. A WebException is swallowed so a failed beat does not end the callback
            // with an unhandled exception.
            var beats = new Timer(state =>
            {
                try { sessions.ForEach(s => a.Post("HeartBeat?sessionId=" + s)); }
                catch (System.Net.WebException) { }
            }, null, 0, 10000);
            // The viewer connects to a, not b, and copies 65 seconds of the moved session's video
            // into the file. It gets 100 seconds before it is killed.
            var viewer = Process.Start(new ProcessStartInfo("ffmpeg", "-v error -nostdin -i rtmp://127.0.0.1:" + a.RtmpPort + "/" + ProxyMediaTests.Application() + "/video:" + moved + " -t 65 -c copy " + file)
            {
                UseShellExecute = false
            });
            if (!viewer.WaitForExit(100000))
                viewer.Kill();
            beats.Dispose();

            // This line in a's output shows a reached b for the moved worker.
            Assert.Contains("Remote connection established!", a.Output.ToString());
            // Video kept arriving for more than a minute.
            Assert.True(File.Exists(file) && ProxyDatabaseTests.LastTagTime(file) > 60000, a.Output.ToString());
            // Deleted only after the assertions pass, so the file is kept when the test fails.
            File.Delete(file);
        }
    }
}
