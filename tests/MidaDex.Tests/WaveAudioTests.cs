/*
 * Exercises WaveAudio over the winmm sound card library. Played audio goes to the file named by
 * WINMM_OUT_FILE, and recording reads the WAV file named by WINMM_IN_FILE. Tone builds 16-bit
 * little-endian samples of a 440 Hz sine at 8 kHz. The playback test pushes 20 blocks through the
 * buffer queue and compares the written file byte for byte; the recording test writes a WAV file
 * and checks the samples delivered by BufferFull. Both tests share the Sound card collection with
 * parallelization off, since the variables apply to the whole process.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using MidaDex.Devices;
using Xunit;

namespace MidaDex.Tests
{
    // WaveAudio over the sound card stand-in (stubs/winmm), which plays into WINMM_OUT_FILE and
    // records from WINMM_IN_FILE. Alone, so that no plug-in opens the device meanwhile.
    [CollectionDefinition("Sound card", DisableParallelization = true)]
    public class SoundCard { }

    [Collection("Sound card")]
    public class WaveAudioTests
    {
        /// <summary>
        /// 8 kHz, 16-bit audio: 800 samples make 1600 bytes, and one second makes 16000 bytes.
        /// </summary>
        static readonly WaveFormat Pcm8k = new WaveFormat(1, 1, 8000, 16);

        /// <summary>
        /// The offset is counted in samples, so consecutive blocks continue one wave: block n of
        /// 1600 bytes holds samples n*800 to n*800+799. The low byte comes first.
        /// </summary>
        static byte[] Tone(int bytes, int offset)
        {
            byte[] d = new byte[bytes];
            for (int i = 0; i < bytes / 2; i++)
            {
                short v = (short)(8000 * Math.Sin(2 * Math.PI * 440 * (offset + i) / 8000));
                d[2 * i] = (byte)v;
                d[2 * i + 1] = (byte)(v >> 8);
            }
            return d;
        }

        [Fact]
        public void TheSoundCardIsCounted()
        {
            Assert.Equal(1, WaveAudio.WaveOutDevices);
            Assert.Equal(1, WaveAudio.WaveInDevices);
        }

        [Fact]
        public void PlayWritesTwoSecondsOfToneToTheWaveFileAtRealTimePace()
        {
            string file = Path.Combine(Path.GetTempPath(), "waveaudio-play-" + Guid.NewGuid().ToString("N") + ".wav");
            // Set before WaveAudio opens the device, and cleared in the finally block so that
            // later tests are not redirected.
            Environment.SetEnvironmentVariable("WINMM_OUT_FILE", file);
            var played = new MemoryStream();
            int full = 0, empty = 0;
            var watch = Stopwatch.StartNew();
            try
            {
                using (var audio = new WaveAudio(-1, Pcm8k, false))
                {
                    audio.BufferFull += (s, e) => Interlocked.Increment(ref full);
                    audio.BufferEmpty += (s, e) =>
                    {
                        Interlocked.Increment(ref empty);
                        GC.Collect(); // the device's headers must not move while it holds them
                    };
                    // At 16000 bytes a second, each 1600-byte block lasts 0.1 s, so 20 blocks take
                    // about 2 s; that is the lower bound checked below.
                    audio.Start(4, 1600);
                    for (int n = 0; n < 20; n++)
                    {
                        byte[] data = Tone(1600, n * 800);
                        played.Write(data, 0, data.Length);
                        // Play throws while every buffer is queued: the data is offered again.
                        for (int tries = 0; ; tries++)
                            try { audio.Play(data, data.Length); break; }
                            catch (InvalidOperationException) when (tries < 1000) { Thread.Sleep(5); }
                    }
                    audio.Stop();
                }
            }
            finally
            {
                Environment.SetEnvironmentVariable("WINMM_OUT_FILE", null);
            }
            double seconds = watch.Elapsed.TotalSeconds;
            byte[] wave = File.ReadAllBytes(file);
            File.Delete(file);

            // Each of the 20 blocks raises BufferFull and BufferEmpty exactly once.
            Assert.Equal(20, full);
            Assert.Equal(20, empty);
            Assert.InRange(seconds, 1.9, 5.0);
            // In the standard 44-byte WAV header, offset 24 holds the sample rate and offset 40
            // holds the data length, 20 * 1600 = 32000.
            Assert.Equal(44 + 32000, wave.Length);
            Assert.Equal(8000, BitConverter.ToInt32(wave, 24));
            Assert.Equal(32000, BitConverter.ToInt32(wave, 40));
            Assert.Equal(played.ToArray(), new ArraySegment<byte>(wave, 44, 32000));
        }

        [Fact]
        public void RecordRaisesBufferFullWithTheRecordedSamples()
        {
            byte[] samples = Tone(4000, 0);
            string file = Path.Combine(Path.GetTempPath(), "waveaudio-record-" + Guid.NewGuid().ToString("N") + ".wav");
            using (var w = new BinaryWriter(File.Create(file)))
            {
                // The standard 44-byte WAV header: the RIFF size is 36 plus the data length, then
                // a 16-byte fmt chunk (PCM tag 1, mono, 8000 Hz, 16000 bytes a second, block align
                // 2, 16 bits), then the data chunk.
                w.Write(new[] { (byte)'R', (byte)'I', (byte)'F', (byte)'F' });
                w.Write(36 + samples.Length);
                w.Write(new[] { (byte)'W', (byte)'A', (byte)'V', (byte)'E', (byte)'f', (byte)'m', (byte)'t', (byte)' ' });
                w.Write(16);
                w.Write((short)1); w.Write((short)1); w.Write(8000); w.Write(16000); w.Write((short)2); w.Write((short)16);
                w.Write(new[] { (byte)'d', (byte)'a', (byte)'t', (byte)'a' });
                w.Write(samples.Length);
                w.Write(samples);
            }
            Environment.SetEnvironmentVariable("WINMM_IN_FILE", file);
            var recorded = new List<byte>();
            var enough = new ManualResetEventSlim();
            var watch = Stopwatch.StartNew();
            try
            {
                using (var audio = new WaveAudio(0, Pcm8k, true))
                {
                    audio.BufferFull += (s, e) =>
                    {
                        byte[] b = new byte[e.Length];
                        // e.Data points to unmanaged memory, so its bytes are copied into a
                        // managed array inside the handler.
                        Marshal.Copy(e.Data, b, 0, e.Length);
                        lock (recorded)
                        {
                            recorded.AddRange(b);
                            // 8000 bytes is half a second of audio, which is why the elapsed time
                            // must reach at least 0.45 s.
                            if (recorded.Count >= 8000)
                                enough.Set();
                        }
                        GC.Collect();
                    };
                    audio.Start(3, 800);
                    Assert.True(enough.Wait(5000));
                    audio.Stop();
                }
            }
            finally
            {
                Environment.SetEnvironmentVariable("WINMM_IN_FILE", null);
                File.Delete(file);
            }

            Assert.InRange(watch.Elapsed.TotalSeconds, 0.45, 5.0);
            // The file holds only 4000 bytes, but the recording is compared modulo that length, so
            // reading is expected to loop back to the file's start.
            for (int i = 0; i < recorded.Count; i++)
                Assert.Equal(samples[i % samples.Length], recorded[i]);
        }
    }
}
