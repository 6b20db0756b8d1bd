/*
 * Defines a bit-flag set of audio playback capabilities and a 16-bit enum of wave codec tags.
 */
using System;

namespace DeviceAPITestHarness
{
    /// <summary>
    /// Values combine bitwise, e.g. Volume | LRVolume is 12.
    /// </summary>
    [Flags]
    public enum WaveCaps
    {
        None = 0,
        Pitch = 1,
        PlaybackRate = 2,
        Volume = 4,
        LRVolume = 8,
        Sync = 0x10,
        SampleAccurate = 0x20,
        DirectSound = 0x40,
    }

    /// <summary>
    /// Backed by short, so each tag is 16 bits wide.
    /// </summary>
    public enum WaveCodec : short
    {
        Unknown = 0,
        Pcm = 1,
        ADPcm = 2,
        ALaw = 6,
        MULaw = 7,
        G723ADPcm = 20,
        DolbyAC2 = 48,
        Gsm610 = 49,
        MsnAudio = 50,
        G721ADPcm = 64,
        G728Celp = 65,
        ItuTG726 = 69,
        Mpeg = 80,
        MpegLayer3 = 85,
        G726ADPcm = 100,
        G722ADPcm = 101,
        LHCodec = 4352
    }
}
