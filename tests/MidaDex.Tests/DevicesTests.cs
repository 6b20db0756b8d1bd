using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using MidaDex.Devices;
using MidaDex.Devices.GeolocationHelper;
using MidaDex.Devices.Net;
using MidaDex.Devices.WaveEditor;
using Xunit;

public class DevicesTests
{
    class NumberedCamera : ICameraMultipleNumbers
    {
        public ServerDetails Server { get; set; }
        public int CameraNumber { get; set; }
        public void CameraStartLive() { }
        public void CameraStop() { }
    }

    [Fact]
    public void URLTemplateFillsDeviceDetailsAndDefaults()
    {
        NumberedCamera camera = new NumberedCamera { Server = new ServerDetails("cam.local", 0, "admin", "pa$1word"), CameraNumber = 4 };
        string url = new URLTemplate("rtsp://{User}:{Pass}@{Host}:{Port|554}/ch{Input1}{ServerExtra}", camera).getURL();
        Assert.Equal("rtsp://admin:pa$1word@cam.local:554/ch4", url);
        Assert.Throws<Exception>(() => new URLTemplate("http://{Host/", camera));
    }

    [Fact]
    public void GpsLocationHelperReadsEachNotation()
    {
        Assert.Equal("48.5N 11.25E", GpsLocationHelper.GpsFromLocation("4830.000N 01115.000E"));
        Assert.Equal("48.5N 11.25E", GpsLocationHelper.GpsFromLocation("48°30'00\"N 11°15'00\"E"));
        Assert.Equal("48.1173N 11.5167E", GpsLocationHelper.GpsFromLocation("48.1173N 11.5167E"));
        Assert.Equal("33.5S 151.25E", GpsLocationHelper.GpsFromLocation("-33.5, 151.25"));
        Assert.Equal("", GpsLocationHelper.GpsFromLocation("nowhere"));
        Assert.Equal("48.1173N 11.5167E", GpsLocationHelper.GpsFromLocation("48,1173N 11,5167E"));
    }

    static string WriteWave(string dir, string name, byte sample, int bytes)
    {
        byte[] data = Enumerable.Repeat(sample, bytes).ToArray();
        string file = Path.Combine(dir, name);
        new WaveInfo("RIFF", 36 + bytes, "WAVE", "fmt ", 16, 1, 1, 8000, 16000, 2, 16, "data", bytes, data).ToFile(file);
        return file;
    }

    [Fact]
    public void WAVEGeneratorSplicesFilesWithSilenceBetween()
    {
        string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
        InputSourceList list = new InputSourceList();
        list.Add(WriteWave(dir, "a.wav", 7, 8000), 0);
        // A gap of 500.1 ms becomes whole 16-bit samples.
        list.Add(WriteWave(dir, "b.wav", 9, 8000), 1000.1f);
        Assert.Throws<ArgumentOutOfRangeException>(() => list.Add(WriteWave(dir, "c.wav", 9, 8000), 1200));

        string output = Path.Combine(dir, "out.wav");
        File.WriteAllBytes(output, new byte[100000]);
        WAVEGenerator.Encode(list).ToFile(output);
        byte[] file = File.ReadAllBytes(output);
        Assert.Equal(44 + 24000, file.Length);
        Assert.Equal(36 + 24000, BitConverter.ToInt32(file, 4));
        Assert.Equal(7, file[44]);
        Assert.Equal(0, file[44 + 12000]);
        Assert.Equal(9, file[44 + 16000]);
    }

    static byte[] RtpPacket(byte time, ushort sequence, bool marker, byte[] payload)
    {
        byte[] packet = new byte[12 + payload.Length];
        packet[0] = 0x80;
        packet[1] = (byte)((marker ? 0x80 : 0) | 26);
        packet[2] = (byte)(sequence >> 8);
        packet[3] = (byte)sequence;
        packet[7] = time;
        Array.Copy(payload, 0, packet, 12, payload.Length);
        return packet;
    }

    [Fact]
    public void RTPMJPEGDecoderAssemblesEachFrameSentBackToBackFromPacketsInAnyOrder()
    {
        var frames = new System.Collections.Concurrent.ConcurrentQueue<byte[]>();
        CountdownEvent assembled = new CountdownEvent(21);
        using (RTPMJPEGDecoder decoder = new RTPMJPEGDecoder(60000))
        {
            decoder.FrameAssembled += f => { frames.Enqueue(f); assembled.Signal(); };
            for (byte time = 1; time <= 20; time++)
            {
                decoder.newPacket(RtpPacket(time, 0, false, new byte[] { 0xFF, 0xD8 }));
                decoder.newPacket(RtpPacket(time, 2, true, new byte[] { 0xFF, 0xD9 }));
                decoder.newPacket(RtpPacket(time, 1, false, new byte[] { 1, 2, 3 }));
            }
            // Sequence numbers of a stream start anywhere and wrap; here the frame's first packet comes second.
            decoder.newPacket(RtpPacket(21, 65535, false, new byte[] { 1, 2, 3 }));
            decoder.newPacket(RtpPacket(21, 65534, false, new byte[] { 0xFF, 0xD8 }));
            decoder.newPacket(RtpPacket(21, 0, true, new byte[] { 0xFF, 0xD9 }));
            Assert.True(assembled.Wait(5000));
        }
        Assert.All(frames, frame => Assert.Equal(new byte[] { 0xFF, 0xD8, 1, 2, 3, 0xFF, 0xD9 }, frame));
        byte[] extended = { 0x90, 26, 0, 0, 0, 0, 0, 1, 0, 0, 0, 0, 0xAB, 0xAC, 0, 1, 9, 9, 9, 9, 1, 2, 3 };
        Assert.Equal(new byte[] { 1, 2, 3 }, new MidaDex.Devices.Net.RtpPacket(extended).Payload);
    }

    class SavingCamera : ICameraSave
    {
        public int Size = 5000;
        public ServerDetails Server { get; set; }
        public void CameraStartLive() { }
        public void CameraStop() { }
        public void CameraSaveImage(string fileName) { File.WriteAllBytes(fileName, new byte[Size]); }
    }

    [Fact]
    public void CameraRecorderSavesTheAskedNumberOfSnapshots()
    {
        string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
        ManualResetEvent finished = new ManualResetEvent(false);
        int saved = 0;
        using (CameraRecorder recorder = new CameraRecorder(new SavingCamera(), "snap%time%.jpg", dir, 20, 3))
        {
            recorder.Saved += (s, e) => saved++;
            recorder.Finished += (s, e) => finished.Set();
            recorder.Start();
            Assert.True(finished.WaitOne(5000));
        }
        Assert.Equal(3, saved);
        Assert.Equal(3, Directory.GetFiles(dir, "snap*.jpg").Length);
    }

    [Fact]
    public void CameraRecorderDeletesTooSmallImages()
    {
        string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
        ManualResetEvent error = new ManualResetEvent(false);
        using (CameraRecorder recorder = new CameraRecorder(new SavingCamera { Size = 100 }, "snap%time%.jpg", dir, 0, -1))
        {
            recorder.SaveError += (s, e) => error.Set();
            recorder.Start();
            Assert.True(error.WaitOne(5000));
            recorder.Stop();
        }
        Assert.Empty(Directory.GetFiles(dir));
    }

    [Fact]
    public void WindowsUIScreenshotDrawsTheControl()
    {
        using (Panel panel = new Panel { BackColor = Color.Red, Size = new Size(40, 30) })
        {
            panel.CreateControl();
            using (Bitmap shot = WindowsUI.Screenshot(panel.Handle))
            {
                Assert.Equal(new Size(40, 30), shot.Size);
                Assert.Equal(Color.Red.ToArgb(), shot.GetPixel(20, 15).ToArgb());
            }
        }
    }

    [Fact]
    public void RendererDrawsEachCameraInItsCell()
    {
        using (Panel panel = new Panel { Size = new Size(200, 200) })
        {
            panel.CreateControl();
            MidaDex.Media.Renderer.Renderer renderer = new MidaDex.Media.Renderer.Renderer(panel.Handle);
            byte[] red = new byte[10 * 10 * 3];
            for (int i = 2; i < red.Length; i += 3) red[i] = 255;
            int[] cameras = { 1, 2, 3, 4 };
            renderer.Draw(red, 10, 10, 2, cameras);
            renderer.Draw(new byte[300], 10, 10, 5, cameras);
            using (MemoryStream stream = new MemoryStream())
            {
                renderer.Export(stream, System.Drawing.Imaging.ImageFormat.Png);
                using (Bitmap shown = new Bitmap(stream))
                {
                    Assert.Equal(Color.Red.ToArgb(), shown.GetPixel(150, 50).ToArgb());
                    Assert.Equal(Color.Black.ToArgb(), shown.GetPixel(50, 50).ToArgb());
                    Assert.Equal(Color.Black.ToArgb(), shown.GetPixel(150, 150).ToArgb());
                }
            }
            Assert.Throws<InvalidOperationException>(() => renderer.Draw(red, 10, 10, 1, null));
        }
    }

    [Fact]
    public void MetaDataXmlRoundTrips()
    {
        CameraMetaData camera = new CameraMetaData { Quality = QualityMeta.High, HasPTZ = true, PTZSpeed = SpeedMeta.Fast };
        camera.AddFeature(new DeviceFeature { Name = "Zoom", Value = "10" });
        CameraMetaData cameraBack = new CameraMetaData();
        cameraBack.FromXML(camera.ToXML());
        Assert.Equal(QualityMeta.High, cameraBack.Quality);
        Assert.True(cameraBack.HasPTZ);
        Assert.Equal(SpeedMeta.Fast, cameraBack.PTZSpeed);
        Assert.Equal("10", cameraBack.Features.Single(f => f.Name == "Zoom").Value);

        RelayMetaData relay = new RelayMetaData { DefaultState = true, RelayType = OutputType.Output };
        RelayMetaData relayBack = new RelayMetaData();
        relayBack.FromXML(relay.ToXML());
        Assert.True(relayBack.DefaultState);
        Assert.Equal(OutputType.Output, relayBack.RelayType);

        AudioMetaData audio = new AudioMetaData();
        audio.AddFeature(new DeviceFeature { Name = "Duplex", Value = "" });
        AudioMetaData audioBack = new AudioMetaData();
        audioBack.FromXML(audio.ToXML());
        Assert.Equal("Duplex", audioBack.Features.Single().Name);
        audio.AddFeature(new DeviceFeature { Name = "Label", Value = "In & Out" });
        audioBack.FromXML(audio.ToXML());
        Assert.Equal("In & Out", audioBack.Features.Single(f => f.Name == "Label").Value);
        Assert.Equal("", new AudioMetaData().ToXML());
    }

    [Fact]
    public void ExtraValueDeserializerReadsNameValuePairs()
    {
        ExtraValueItem[] items = ExtraValueDeserializer.FromString("[{\"name\":\"stream\",\"value\":\"2\"}]");
        Assert.Equal("stream", items.Single().name);
        Assert.Equal("2", items.Single().value);
        Assert.Null(ExtraValueDeserializer.FromString("stream=2"));
    }
}
