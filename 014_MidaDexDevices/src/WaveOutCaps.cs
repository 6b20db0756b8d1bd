/*
 * Mirrors the Windows WAVEOUTCAPS structure, letting a waveform output device's capabilities be
 * marshaled from native code and read through get-only properties.
 */
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace MidaDex.Devices
{
    /// <summary>
    /// WaveOutCaps structure
    /// </summary>
    [DebuggerStepThrough]
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    public struct WaveOutCaps
    {
        private short wMid;
        private short wPid;
        private int vDriverVersion;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        private string szPname;
        /// <summary>
        /// Holds a combination of WaveFormats bits; for example 0x00000404 means both 44.1kHz and
        /// 11.025kHz mono 16-bit are supported.
        /// </summary>
        private WaveFormats dwFormats;
        private short wChannels;
        private short wReserved1;
        /// <summary>
        /// This field comes last, after the reserved word, to match the native layout; reordering
        /// fields breaks marshaling.
        /// </summary>
        private WaveCaps dwSupport;

        public short ManufacturerId { get { return wMid; } }
        public short ProductId { get { return wPid; } }
        public int DriverVersion { get { return vDriverVersion; } }
        public string ProductName { get { return szPname; } }
        public WaveFormats Formats { get { return dwFormats; } }
        public short Channels { get { return wChannels; } }
        public short Reserved1 { get { return wReserved1; } }
        public WaveCaps Support { get { return dwSupport; } }
    }

}
