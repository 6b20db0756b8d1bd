/*
 * Mirrors the Windows WAVEINCAPS structure, so a waveform input device's capabilities can be
 * marshaled from native code and read through get-only properties.
 */
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace MidaDex.Devices
{
    /// <summary>
    /// WaveInCaps structure
    /// </summary>
    [DebuggerStepThrough]
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    public struct WaveInCaps
    {
        /// <summary>
        /// Field order and sizes must match the native layout, since Sequential layout marshals
        /// fields in declaration order.
        /// </summary>
        private short wMid;
        private short wPid;
        private int vDriverVersion;
        /// <summary>
        /// The product name is copied inline as a fixed 32-character buffer.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        private string szPname;
        private WaveFormats dwFormats;
        private short wChannels;
        private short wReserved1;
        
        public short ManufacturerId { get { return wMid; } }
        public short ProductId { get { return wPid; } }
        public int DriverVersion { get { return vDriverVersion; } }
        public string ProductName { get { return szPname; } }
        public WaveFormats Formats { get { return dwFormats; } }
        public short Channels { get { return wChannels; } }
        public short Reserved1 { get { return wReserved1; } }
    }
}
