using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using MidaDex.Services;
using MidaDex.Services.Config;
using MidaDex.Services.HttpInterface;
using MidaDex.Services.Monitors;
using MidaDex.Services.ServiceFailover;
using Xunit;

public class ServicesTests
{
    static int FreePort()
    {
        var l = new TcpListener(IPAddress.Loopback, 0);
        l.Start();
        int port = ((IPEndPoint)l.LocalEndpoint).Port;
        l.Stop();
        return port;
    }

    /// <summary>Accepts one connection on loopback and lets an SmtpReceiver serve it.</summary>
    static SmtpReceiver Receive(int port, BlockingCollection<Email> mails)
    {
        var listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        var receiver = new SmtpReceiver();
        receiver.EmailReceived += (s, e) => mails.Add(e.Email);
        new Thread(() =>
        {
            try { receiver.Receive(listener.AcceptSocket()); }
            catch (Exception) { }
            finally { listener.Stop(); }
        }) { IsBackground = true }.Start();
        return receiver;
    }

    [Fact]
    public void SmtpClientSendsMailWithAttachmentToSmtpReceiver()
    {
        var mails = new BlockingCollection<Email>();
        // Two mails together pass this buffer, which each one fits.
        Receive(20025, mails).BufferSize = 8192;
        byte[] file = Enumerable.Range(0, 3000).Select(i => (byte)i).ToArray();

        var mail = new Email("alarm@midadex.test", "desk@midadex.test");
        mail.Headers.Subject = "Camera 4 alarm";
        mail.Body.Headers.ContentType = "text/plain";
        mail.Body.Content = "Is it on?.? Yes.\r\nSecond line";
        var part = new EmailPart();
        part.Headers.ContentType = "application/octet-stream";
        part.Headers.ContentTransferEncoding = "base64";
        part.Headers.ContentDisposition = "attachment; filename=\"snap.bin\"";
        part.Content = Convert.ToBase64String(file, Base64FormattingOptions.InsertLineBreaks);
        mail.Parts.Add(part);

        using (var client = new SmtpClient())
        {
            client.Connect();
            client.Hello();
            client.Send(mail);
            mail.Body.Content = "Is it on?\r\n.\r\nSecond line";
            client.Send(mail);
            client.Disconnect();
        }

        Email got;
        Assert.True(mails.TryTake(out got, 5000));
        Assert.Equal("<alarm@midadex.test>", got.From);
        Assert.Equal("Camera 4 alarm", got.Headers.Subject);
        Assert.Equal("Is it on?.? Yes.\r\nSecond line", got.Body.Content.TrimEnd());
        Assert.Equal("snap.bin", got.Parts[1].FileName);
        string path = Path.GetTempFileName();
        got.Parts[1].Save(path);
        Assert.Equal(file, File.ReadAllBytes(path));
        File.Delete(path);
        // The second mail passes the buffer's end, and its line of one period comes through whole.
        Assert.True(mails.TryTake(out got, 5000));
        Assert.Equal("Is it on?\r\n.\r\nSecond line", got.Body.Content.TrimEnd());
    }

    [Fact]
    public void MailSmtpClientSendsMailMessage()
    {
        int port = FreePort();
        var mails = new BlockingCollection<Email>();
        var commands = new ConcurrentQueue<string>();
        Receive(port, mails).DataReceived += (s, e) => commands.Enqueue(e.Data);

        using (var client = new MidaDex.Services.Mail.SMTPClient())
        {
            client.Connect("127.0.0.1", port, null, null);
            var message = new System.Net.Mail.MailMessage("proxy@midadex.test", "ops@midadex.test", "Worker stopped", "Worker 3 stopped.");
            message.CC.Add("desk@midadex.test");
            message.Bcc.Add("night@midadex.test");
            client.SendEmail(message);
        }

        Email got;
        Assert.True(mails.TryTake(out got, 5000));
        // Copies and blind copies are recipients of the envelope too.
        Assert.Contains("RCPT TO:<desk@midadex.test>", string.Concat(commands));
        Assert.Contains("RCPT TO:<night@midadex.test>", string.Concat(commands));
        Assert.Equal("Worker stopped", got.Headers.Subject);
        Assert.Equal("Worker 3 stopped.", got.Body.Content.TrimEnd());
    }

    [Fact]
    public void EmailParsesMimeMailAndSavesAttachment()
    {
        string raw = "From: a@b.test\r\nSubject: Report\r\nMIME-Version: 1.0\r\n"
            + "Content-Type: multipart/mixed; boundary=\"XYZ\"\r\n\r\n"
            + "--XYZ\r\nContent-Type: text/plain\r\n\r\nSee attached.\r\n"
            + "--XYZ\r\nContent-Type: text/plain; name=\"log.txt\"\r\nContent-Transfer-Encoding: base64\r\n\r\n"
            + Convert.ToBase64String(System.Text.Encoding.ASCII.GetBytes("line one\nline two")) + "\r\n"
            + "--XYZ--\r\n";

        var mail = new Email("", "", raw);

        Assert.Equal("Report", mail.Headers.Subject);
        Assert.Equal("XYZ", mail.MultipartBoundary);
        Assert.Equal(2, mail.Parts.Count);
        Assert.Equal("See attached.", mail.Body.Content.Trim());
        Assert.Equal("log.txt", mail.Parts[1].FileName);
        string path = Path.GetTempFileName();
        mail.Parts[1].Save(path);
        Assert.Equal("line one\nline two", File.ReadAllText(path));
        File.Delete(path);
    }

    [Fact]
    public void TcpTraceListenerServesTraceLinesToTcpTraceClient()
    {
        int port = FreePort();
        var listener = new TcpTraceListener(port) { Name = "Proxy" };
        Trace.Listeners.Add(listener);
        var lines = new BlockingCollection<string>();
        try
        {
            using (var client = new TcpTraceClient())
            {
                client.Received += (s, e) => lines.Add(e.Message);
                Assert.StartsWith("220", client.Connect("127.0.0.1", port));
                Assert.Equal("Proxy", client.ListenerName);

                Trace.WriteLine("worker 12 started");
                Trace.WriteLine("worker 12 stopped");

                string line;
                Assert.True(lines.TryTake(out line, 5000));
                while (line != "worker 12 started" && lines.TryTake(out line, 5000)) { }
                Assert.Equal("worker 12 started", line);
                Assert.True(lines.TryTake(out line, 5000));
                Assert.Equal("worker 12 stopped", line);
            }
        }
        finally
        {
            Trace.Listeners.Remove(listener);
            listener.Close();
        }
    }

    [Fact]
    public void TcpTraceClientRefusesAServiceThatIsNotATraceListener()
    {
        int port = FreePort();
        Receive(port, new BlockingCollection<Email>());
        using (var client = new TcpTraceClient())
        {
            Assert.Throws<InvalidOperationException>(() => client.Connect("127.0.0.1", port));
            Assert.False(client.Connected);
        }
    }

    [Fact]
    public void MonitorManagerReportsLoadAndRaisesLimitEvents()
    {
        var manager = MonitorManager.Instance;
        manager.CheckInterval = 200;
        var cpu = (CPUMonitor)manager.FindByType(typeof(CPUMonitor)).Single();
        var memory = (MemoryMonitor)manager.FindByType(typeof(MemoryMonitor)).Single();
        var events = new ConcurrentQueue<string>();
        CPULimitExceeded cpuHigh = (s, e) => events.Enqueue("cpu " + e.CurrentStatus);
        CPULimitRestored cpuLow = (s, e) => events.Enqueue("cpu restored");
        MemoryLimitExceeded memHigh = (s, e) => events.Enqueue("memory " + e.CurrentStatus);
        MemoryLimitRestored memLow = (s, e) => events.Enqueue("memory restored");
        cpu.CPULimitExceeded += cpuHigh;
        cpu.CPULimitRestored += cpuLow;
        memory.MemoryLimitExceeded += memHigh;
        memory.MemoryLimitRestored += memLow;
        cpu.FailStateThresholdTime = memory.FailStateThresholdTime = TimeSpan.Zero;
        // The memory thresholds are below any use the monitor can read, whatever the machine's size.
        cpu.MaximumThreshold = 2;
        memory.MaximumThreshold = -1;
        cpu.VideowallThreshold = 1;
        memory.VideowallThreshold = -2;
        cpu.EndUserThreshold = 0;
        memory.EndUserThreshold = -3;
        bool spin = true;
        var load = new Thread(() => { while (spin) { } }) { IsBackground = true };
        load.Start();
        manager.Start();
        try
        {
            Assert.True(WaitFor(events, "cpu Maximum"), "cpu Maximum");
            Assert.True(WaitFor(events, "memory Maximum"), "memory Maximum");
            Assert.InRange(cpu.CurrentCPUUsage, 1, 100);
            Assert.InRange(memory.AvailablePhysical, 1, memory.TotalPhysicalMb - 1);
            Assert.InRange(memory.UsedPercent, 0, 99);

            cpu.MaximumThreshold = memory.MaximumThreshold = 1000;
            cpu.VideowallThreshold = memory.VideowallThreshold = 999;
            cpu.EndUserThreshold = memory.EndUserThreshold = 998;
            Assert.True(WaitFor(events, "cpu restored"), "cpu restored");
            Assert.True(WaitFor(events, "memory restored"), "memory restored");
        }
        finally
        {
            spin = false;
            manager.Stop();
            cpu.CPULimitExceeded -= cpuHigh;
            cpu.CPULimitRestored -= cpuLow;
            memory.MemoryLimitExceeded -= memHigh;
            memory.MemoryLimitRestored -= memLow;
        }
        Assert.DoesNotContain(manager.MonitorList, m => m.StillRunning);
    }

    static bool WaitFor(ConcurrentQueue<string> events, string wanted)
    {
        return SpinWait.SpinUntil(() => events.Contains(wanted), 20000);
    }

    [Fact]
    public void ServiceLogHookGetsMessagesOfItsLevelAndId()
    {
        ServiceLog.Initialize(TraceLevel.Info);
        var hook = new TraceHook { Level = TraceLevel.Warning, ID = "rtmp" };
        ServiceLog.AddHook(hook);
        TraceHook removed = null;
        EventHandler<TraceHookRemovedEventArgs> onRemoved = (s, e) => removed = e.Removed;
        ServiceLog.HookRemoved += onRemoved;
        try
        {
            ServiceLog.Log(TraceLevel.Error, "rtmp", "publish failed");
            ServiceLog.Log(TraceLevel.Verbose, "rtmp", "packet");
            ServiceLog.Log(TraceLevel.Error, "soap", "other service");

            LogMessage[] messages = ServiceLog.GetMessages(hook.HookID);
            Assert.Equal(new[] { "publish failed" }, messages.Select(m => m.Message));
            Assert.Equal(TraceLevel.Error, messages[0].Level);
            Assert.Empty(ServiceLog.GetMessages(hook.HookID));

            ServiceLog.RemoveHook(hook.HookID);
            Assert.Same(hook, removed);
        }
        finally
        {
            ServiceLog.HookRemoved -= onRemoved;
        }
    }

    [Fact]
    public void ServiceFailoverCheckReportsStatus()
    {
        var check = new ServiceFailoverCheck("DeviceProxy", "");
        var changes = new BlockingCollection<StatusChangedEventArgs>();
        check.StatusChanged += (s, e) => changes.Add(e);
        check.Start();
        try
        {
            StatusChangedEventArgs e;
            Assert.True(changes.TryTake(out e, 5000));
            Assert.False(e.ActiveStatus);
            Assert.Equal(Environment.MachineName, e.ActiveLocation);
            Assert.False(check.Status.Value);
            Assert.False(changes.TryTake(out e, 1500));
        }
        finally
        {
            check.Stop();
        }
    }

    public class TestSettings
    {
        [FromConfig(ConfigKey = "ServicesTestRetries")]
        public int Retries { get; set; }
        [FromConfig(ConfigKey = "ServicesTestTimeout", DefaultValue = 30)]
        public int Timeout { get; set; }
        [FromConfig(DefaultValue = "proxy")]
        public string ServicesTestMissing { get; set; }
    }

    [Fact]
    public void ConfigLoadFillsPropertiesFromAppSettings()
    {
        var settings = Config.Load<TestSettings>();
        Assert.Equal(7, settings.Retries);
        Assert.Equal(30, settings.Timeout);
        Assert.Equal("proxy", settings.ServicesTestMissing);
    }
}
