/*
 * Loads the two recorder plug-ins from their DLLs and exercises them against the recorder library:
 * login, live and playback video, relays, telemetry, snapshots, audio and the alarm mail decoders.
 * Video checks read the on-screen display rows out of received frames with Osd. Load wires every
 * proxied device's frames into the shared received list, and Frames or Last empties that list,
 * waits, then snapshots it. Every test ends with Close, disconnecting before disposing.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using MidaDex.Devices;
using MidaDex.Types;
using Xunit;

namespace MidaDex.Tests
{
    /// <summary>
    /// The recorder plug-ins 002 (DevDwVmaxP) and 005 (DevDwVmaxF), loaded by file and type name as
    /// the worker loads them, over the stand-in libAdaptorAgency.so (stubs/AdaptorAgency/vmax.c,
    /// account admin/admin). Frames carry the stand-in's on-screen display: rows of 32 blocks of
    /// 8x8 pixels holding the recording time, pan, tilt, zoom and the relay outputs.
    /// Each connect opens the sound card stand-in, whose output file WINMM_OUT_FILE other tests set
    /// for the process: the tests that open it run one at a time.
    /// </summary>
    [Collection("Sound card")]
    public class VmaxTests
    {
        /// <summary>
        /// Resolves a file next to the test assembly, where the plug-in DLLs are expected to be
        /// copied.
        /// </summary>
        static string Beside(string file) => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, file);

        /// <summary>
        /// Builds an unconnected 002 device; callers still have to call DeviceConnect or start
        /// live, playback or audio themselves.
        /// </summary>
        IDevice Load(bool proxied, string password = "admin")
        {
            IDevice device;
            using (var loader = new DeviceProxyWorker.DLLLoader())
                device = (IDevice)loader.LoadFromDLL(Beside("DevDwVmaxP.dll"), "DevDwVmaxP.DwVmaxP");
            // The plug-in tells the worker process by its name; this stands for it.
            device.GetType().GetProperty("IsProxied").SetValue(device, proxied);
            // Port 0 and user admin are fixed; only the password varies, so a login refusal can be
            // provoked.
            device.Server = new ServerDetails("127.0.0.1", 0, "admin", password);
            // As the worker, a proxied device always has its frames taken.
            if (proxied)
                ((ICameraDataEvent)device).CameraDataReceived += (s, e) =>
                {
                    Assert.Equal(DeviceDataFormat.VideoYUV, e.Format);
                    // Frames from every channel go to the one shared list, so tests separate
                    // channels by the Source recorded here.
                    lock (received) received.Add((e.Source, e.Width, e.GetData()));
                };
            return device;
        }

        /// <summary>
        /// Rebuilds one 32-bit display word, most significant bit first, from the centre pixel of
        /// each 8x8 block in the given block row; a byte above 128 reads as 1. For row 1, bit 0 and
        /// width 704 the byte read is at (1*8+4)*704+4 = 8452.
        /// </summary>
        static int Osd(byte[] frame, int width, int row)
        {
            int word = 0;
            for (int bit = 0; bit < 32; bit++)
                word = word << 1 | (frame[(row * 8 + 4) * width + bit * 8 + 4] > 128 ? 1 : 0);
            return word;
        }

        /// <summary>
        /// Filled from the library's callback thread, so every access locks on the list itself.
        /// </summary>
        readonly List<(int channel, int width, byte[] frame)> received = new List<(int, int, byte[])>();

        /// <summary>The frames received in the next ms milliseconds.</summary>
        List<(int channel, int width, byte[] frame)> Frames(int ms = 500)
        {
            // Clearing before the wait keeps frames from earlier steps out of the window.
            lock (received) received.Clear();
            Thread.Sleep(ms);
            // Returns a copy so the caller can read it while callbacks keep adding.
            lock (received) return received.ToList();
        }

        /// <summary>
        /// Decodes only the newest frame of a 300 ms window; it throws if no frame arrived in that
        /// time.
        /// </summary>
        int Last(int row)
        {
            var (_, width, frame) = Frames(300).Last();
            return Osd(frame, width, row);
        }

        /// <summary>
        /// Disconnect comes before Dispose in every test.
        /// </summary>
        static void Close(IDevice device)
        {
            ((IDeviceConnectDisconnect)device).DeviceDisconnect();
            ((IDisposable)device).Dispose();
        }

        [Fact]
        public void Connect_AcceptsTheAccount_RefusesAWrongPassword()
        {
            var device = Load(false);
            ((IDeviceConnectDisconnect)device).DeviceConnect();
            Close(device);

            // The second device is separate, so a failed login cannot reuse the first device's
            // session.
            var refused = Load(false, "wrong");
            var ex = Record.Exception(() => ((IDeviceConnectDisconnect)refused).DeviceConnect());
            Assert.Equal("ConnectionException", ex.GetType().Name);
            Assert.Contains("Login failed", ex.Message);
            Close(refused);

            // Neither driver stays in the table that routes the library's replies.
            var table = (System.Collections.IDictionary)device.GetType().GetField("m_hHandler").GetValue(null);
            // The handler table is static, so both devices are checked after Close against the
            // same dictionary.
            Assert.DoesNotContain(device, table.Values.Cast<object>());
            Assert.DoesNotContain(refused, table.Values.Cast<object>());
        }

        [Fact]
        public void Live_OneChannel_SendsThatChannelAtTheQualitysSize()
        {
            var device = Load(true);
            ((ICameraMultipleNumbers)device).CameraNumber = 2;
            ((ICameraQuality)device).CameraQuality = Quality.High;
            ((ICamera)device).CameraStartLive();
            var frames = Frames();
            Close(device);

            // Half a second of live video is expected to yield at least three frames.
            Assert.True(frames.Count >= 3);
            Assert.All(frames, f => Assert.Equal(2, f.channel));
            Assert.All(frames, f => Assert.Equal(704, f.width));
            long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            // Row 0 holds the recording time as Unix seconds, allowed to lag the clock by up to
            // three seconds.
            Assert.InRange(Osd(frames.Last().frame, 704, 0), now - 3, now);
        }

        [Fact]
        public void Live_SeveralChannels_SendsEachOfThem()
        {
            var device = Load(true);
            ((ICameraMultiple)device).CameraNumbers = new[] { 3, 1 };
            ((ICamera)device).CameraStartLive();
            var frames = Frames();
            Close(device);

            // Channels were requested as 3, 1; only the set of sources is compared, not their
            // order or counts.
            Assert.Equal(new[] { 1, 3 }, frames.Select(f => f.channel).Distinct().OrderBy(c => c));
            // With no quality set, each frame is expected at 352 pixels wide, against 704 at High.
            Assert.All(frames, f => Assert.Equal(352, f.width));
        }

        [Fact]
        public void Playback_ShowsTheRecordingFromTheStartTime()
        {
            var device = Load(true);
            ((ICameraBackInTime)device).CameraStartPlayback(new DateTime(2021, 3, 4, 5, 6, 7));
            var frames = Frames();
            Close(device);

            // The playback start is given as a plain DateTime, yet the display is expected to show
            // that wall time read as UTC, advancing at most two seconds.
            long start = new DateTimeOffset(2021, 3, 4, 5, 6, 7, TimeSpan.Zero).ToUnixTimeSeconds();
            Assert.NotEmpty(frames);
            Assert.All(frames, f => Assert.InRange(Osd(f.frame, f.width, 0), start, start + 2));
        }

        [Fact]
        public void Relay_TurnsTheNumberedOutputOnAndOff()
        {
            var device = Load(true);
            ((ICamera)device).CameraStartLive();
            var output = (IOutputMultipleNumbers)device;

            output.OutputNumber = 2;
            ((IOutputOnOff)device).OutputOn();
            // Row 4 carries the relays as bits: output 2 sets bit 1, giving 0b10.
            Assert.Equal(0b10, Last(4));
            ((IOutputOnOff)device).OutputOff();
            Assert.Equal(0, Last(4));

            output.OutputNumber = 5;
            // Output 5 is expected to be refused with a RelayException instead of switching
            // anything.
            Assert.Equal("RelayException", Record.Exception(() => ((IOutputOnOff)device).OutputOn()).GetType().Name);
            Close(device);
        }

        [Fact]
        public void Telemetry_MovesStopsZoomsAndGoesToAPreset()
        {
            var device = Load(true);
            ((ICamera)device).CameraStartLive();
            ((ITelemetrySpeed)device).TelemetrySpeed = Speed.Fastest;

            ((ITelemetryMoveContinuous)device).TelemetryMove(Direction.Right);
            Thread.Sleep(300);
            ((ITelemetryMoveContinuous)device).TelemetryMoveStop();
            int pan = Last(1);
            // Moving right at the fastest speed for 300 ms is expected to leave a positive pan
            // value in row 1.
            Assert.True(pan > 0);
            // A second, later window showing the same pan proves the stop took effect.
            Assert.Equal(pan, Last(1));

            ((ITelemetryZoomContinuous)device).TelemetryZoomTele();
            Thread.Sleep(300);
            ((ITelemetryZoomContinuous)device).TelemetryZoomStop();
            Assert.True(Last(3) > 100);

            ((ITelemetryPresetGoTo)device).TelemetryPresetGoTo(3);
            // Preset 3 is expected to place the camera at pan 30, tilt 0 and zoom 100 in rows 1 to
            // 3.
            Assert.Equal(new[] { 30, 0, 100 }, new[] { Last(1), Last(2), Last(3) });
            Close(device);
        }

        [Fact]
        public void Snapshot_SavesTheShownPictureAsJpeg()
        {
            // Not proxied, so no frame handler is attached; the snapshot comes from the device's
            // own shown picture.
            var device = Load(false);
            ((ICamera)device).CameraStartLive();
            Thread.Sleep(500);
            string file = Path.Combine(Path.GetTempPath(), $"vmax-{Guid.NewGuid()}.jpg");
            ((ICameraSave)device).CameraSaveImage(file);
            Close(device);

            using (var image = Image.FromFile(file))
            {
                Assert.Equal(ImageFormat.Jpeg.Guid, image.RawFormat.Guid);
                // A pixel near the bottom centre must not be pure black, so the JPEG holds more
                // than an empty picture.
                Assert.NotEqual(Color.Black.ToArgb(), ((Bitmap)image).GetPixel(image.Width / 2, image.Height - 2).ToArgb());
            }
            File.Delete(file);

            // Red (Y 82, U 90, V 240) comes out blue first, as the renderer's Format24bppRgb stores it.
            byte[] red = DevDwVmaxP.YUVToRGBConverter.Instance.ConvertYUV2RGB(new byte[] { 82, 82, 82, 82, 90, 240 }, 2, 2);
            Assert.Equal(new byte[] { 0, 0, 255 }, red.Take(3));
        }

        [Fact]
        public void Audio_ReceivesPcmInBufferSizedChunks()
        {
            var device = Load(true);
            var chunks = new List<DeviceDataEventArgs>();
            ((IAudioReceiveDataEvent)device).AudioDataReceived += (s, e) => { lock (chunks) chunks.Add(e); };
            ((IAudioMultipleNumbers)device).AudioNumber = 1;
            ((IAudioReceive)device).AudioReceiveOn();
            Thread.Sleep(700);
            ((IAudioReceive)device).AudioReceiveOff();
            Close(device);

            lock (chunks)
            {
                Assert.NotEmpty(chunks);
                Assert.All(chunks, c => Assert.Equal(DeviceDataFormat.AudioPCM, c.Format));
                // Every chunk is expected to be exactly 2048 bytes of PCM, none partial.
                Assert.All(chunks, c => Assert.Equal(2048, c.GetData().Length));
            }
        }

        /// <summary>
        /// Single throws unless the plug-in holds exactly one concrete IncomingAlarm subclass.
        /// </summary>
        static IncomingAlarm Decode(string plugin, string mail)
        {
            // As the harness finds decoders: the concrete IncomingAlarm types of the plug-in.
            Type type = Assembly.LoadFile(Beside(plugin)).GetTypes().Single(t => t.IsSubclassOf(typeof(IncomingAlarm)) && !t.IsAbstract);
            var alarm = (IncomingAlarm)Activator.CreateInstance(type);
            alarm.FromString(mail);
            return alarm;
        }

        [Fact]
        public void VmaxPDecoder_ReadsEventTypeInputAndTime()
        {
            string[] events = { "System Start", "Alarm-Input Detected", "Log In", "Log Out", "Motion Detected", "Video Loss", "Disk Full" };
            for (int i = 0; i < events.Length; i++)
            {
                // The event text maps to its 1-based position in the list.
                var alarm = Decode("DevDwVmaxP.dll", $"Recorder event\r\nEvent : {events[i]}\r\n CH: 2\r\nTime  : 03/04/2021 05:06:07\r\n");
                Assert.Equal(i + 1, alarm.ServerTypeEventNum);
                // Only input, motion and video loss events carry an input, one above the mail's CH
                // value: CH 2 gives 3, other events give -1.
                Assert.Equal(i == 1 || i == 4 || i == 5 ? 3 : -1, alarm.Input1);
                Assert.Equal(new DateTime(2021, 3, 4, 5, 6, 7), alarm.DateTimeOnServer);
            }
            // An event name outside the list decodes to -1.
            Assert.Equal(-1, Decode("DevDwVmaxP.dll", "Event : Fan Stopped\r\n").ServerTypeEventNum);
        }

        [Fact]
        public void VmaxFDecoder_ReadsEventTypeInputAndTime()
        {
            string[] events = { "System Start", "System Shutdown", "User Login", "User Logout", "Start System Setup", "End System Setup",
                "Sensor Alarm", "Sensor Alarm End", "Motion Detected", "Motion Undetected", "Video Loss", "Video Recovered",
                "HDD S.M.A.R.T Warning", "HDD Recording Failed", "HDD Usage Reached 95%" };
            for (int i = 0; i < events.Length; i++)
            {
                // These mails end their EVENT and TIME lines with a '<' before the line break, and
                // the name line is not expected to affect decoding.
                var alarm = Decode("DevDwVmaxF.dll", $"DVR System Warning\r\nNAME : DVR7\r\nEVENT : {events[i]} : CH 4<\r\nTIME : 10/08/2008 15:02:04<\r\n");
                Assert.Equal(i + 1, alarm.ServerTypeEventNum);
                // Every 005 event carries an input, one above CH: CH 4 gives 5.
                Assert.Equal(5, alarm.Input1);
                // The date is read month first: 10/08/2008 is 8 October.
                Assert.Equal(new DateTime(2008, 10, 8, 15, 2, 4), alarm.DateTimeOnServer);
            }
            // An unknown event name again decodes to -1.
            Assert.Equal(-1, Decode("DevDwVmaxF.dll", "EVENT : Fan Stopped<\r\n").ServerTypeEventNum);
        }
    }
}
