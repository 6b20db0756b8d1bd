/*
 * Wraps the Windows multimedia mixer API in winmm.dll through P/Invoke: it opens a mixer device,
 * reads its capabilities, and builds in-memory lists of destination lines, source lines and the
 * controls found on each line. Open must run first, because it fills the handle and capabilities.
 * It then loads destinations before sources, since source enumeration indexes the destination list
 * by position. Each MixerLine and MixerControl keeps the raw handle and talks to the device
 * directly on every value read or write. A control remembers its value from before its first write
 * so Reset can put it back. The two static setup methods walk every mixer device and unmute and
 * maximise wave-related lines, also pointing a recording MUX at a wave or mix source.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Globalization;
using System.Runtime.InteropServices;
using System.ComponentModel;

namespace MidaDex.Proxy
{
    /// <summary>
    /// Library for controlling the Mixer API, part of MultiMedia (MM) Windows API.
    /// Based on information provided by:
    /// http://msdn.microsoft.com/en-us/library/ms710036(VS.85).aspx
    /// </summary>
    /// <remarks>This library wraps the MM Windows API.</remarks>
    public class AudioMixer : IDisposable
    {
        // Error Codes
        private const int MMSYSERR_BASE = 0;
        /// <summary>
        /// Base for mixer-specific result codes, so MIXERR_INVALLINE is 1024 and
        /// MIXERR_INVALCONTROL is 1025, kept apart from the general MMSYSERR range that starts at
        /// MMSYSERR_BASE.
        /// </summary>
        private const int MIXERR_BASE = 1024;

        // Sizes
        private const int MAXPNAMELEN = 32;
        /// <summary>
        /// These lengths size the inline character buffers of the marshalled structs; they must
        /// match the native layout or every field after the names lands at the wrong offset.
        /// </summary>
        private const int MIXER_LONG_NAME_CHARS = 64;
        private const int MIXER_SHORT_NAME_CHARS = 16;

        // mixerOpen callback flags.
        private const int CALLBACK_WINDOW = 0x00010000;    // dwCallback is a HWND 

        /// <summary>
        /// Message a window receives when a line changes; it only arrives when Open was given a
        /// non-zero window handle, which adds CALLBACK_WINDOW to the flags.
        /// </summary>
        public const int MM_MIXM_LINE_CHANGE = 0x3D0;

        public const int MM_MIXM_CONTROL_CHANGE = 0x3D1;

        /// <summary>
        /// Native mixer handle written by mixerOpen through a ref argument; zero means not open,
        /// which Close relies on. The same value is copied into every MixerLine and MixerControl,
        /// so those objects only work while this mixer stays open.
        /// </summary>
        private int _hMixer;
        /// <summary>
        /// Read once per Open; its cDestinations bounds the loops in LoadDestinations and
        /// LoadSources.
        /// </summary>
        private MIXERCAPS _caps;
        /// <summary>
        /// Destination lines in destination-index order; LoadSources looks them up by that index,
        /// so the order must not change between the two loads.
        /// </summary>
        private MixerLineList _dests;
        /// <summary>
        /// Source lines of all destinations together, grouped by destination and then by connection
        /// index.
        /// </summary>
        private MixerLineList _srcs;

        #region NativeMethods 

        /// <summary>
        /// Holds only static extern declarations and is never instantiated; all native calls of the
        /// outer class go through it.
        /// </summary>
        abstract private class NativeMethods
        {
            const string dll = "winmm.dll";

            [DllImport(dll)]
            public static extern int waveInGetNumDevs();

            [DllImport(dll)]
            public static extern int waveOutGetNumDevs();

            [DllImport(dll)]
            public static extern int mixerGetNumDevs();

            /// <summary>
            /// CharSet.Ansi makes the runtime bind the ANSI export and marshal szPname as
            /// single-byte characters, matching the Ansi layout declared on MIXERCAPS.
            /// </summary>
            [DllImport(dll, CharSet = CharSet.Ansi)]
            public static extern MMRESULT mixerGetDevCaps(
                int uMxID, ref MIXERCAPS pmxcaps, int cbmxcaps);

            /// <summary>
            /// The handle is returned through phmx, which Open passes as ref _hMixer; dwCallback is
            /// a window handle only when CALLBACK_WINDOW is in fdwOpen.
            /// </summary>
            [DllImport(dll)]
            public static extern MMRESULT mixerOpen(
                ref int phmx, int uMxID, IntPtr dwCallback,
                int dwInstance, int fdwOpen);

            [DllImport(dll)]
            public static extern MMRESULT mixerClose(int hmx);

            [DllImport(dll, CharSet = CharSet.Ansi)]
            public static extern MMRESULT mixerGetLineInfo(
                int hmxobj, ref MIXERLINE pmxl,
                MIXER_GETLINEINFOF fdwInfo);

            [DllImport(dll, CharSet = CharSet.Ansi)]
            public static extern MMRESULT mixerGetLineControls(
                int hmxobj, ref MIXERLINECONTROLS pmxlc,
                MIXER_GETLINECONTROLSF fdwControls);

            [DllImport(dll, CharSet = CharSet.Ansi)]
            public static extern MMRESULT mixerGetControlDetails(
                int hmxobj, ref MIXERCONTROLDETAILS pmxcd,
                MIXER_GETCONTROLDETAILSF fdwDetails);

            [DllImport(dll, CharSet = CharSet.Ansi)]
            public static extern MMRESULT mixerSetControlDetails(
                int hmxobj, ref MIXERCONTROLDETAILS pmxcd,
                MIXER_SETCONTROLDETAILSF fdwDetails);
        }

        #endregion

        #region MIXER Structures

        /// <summary>
        /// Field order and sizes mirror the native capabilities struct; Open passes Marshal.SizeOf
        /// of this struct as the size argument.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        public struct MIXERCAPS
        {
            public Int16 wMid;
            public Int16 wPid;
            public int vDriverVersion;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = MAXPNAMELEN)]
            public string szPname;
            public int dwSupport;
            public int cDestinations;

            [DebuggerStepThrough]
            public override string ToString()
            {
                return $"{{Name={szPname}, Destinations={cDestinations.ToString()}}}";
            }
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        public struct MIXERLINE
        {
            /// <summary>
            /// Line status bits; SOURCE is set on source lines, and the native call reports them in
            /// fdwLine.
            /// </summary>
            public enum MIXERLINE_LINEF : uint
            {
                ACTIVE              = 0x00000001,
                DISCONNECTED        = 0x00008000,
                SOURCE              = 0x80000000 
            }

            /// <summary>
            /// Must be set to Marshal.SizeOf before each native call; mixerGetLineInfo does this
            /// before filling the input fields.
            /// </summary>
            public int cbStruct;
            public int dwDestination;
            public int dwSource;
            public int dwLineID;
            public MIXERLINE_LINEF fdwLine;
            public int dwUser;
            public MIXERLINE_COMPONENTTYPE dwComponentType;
            public int cChannels;
            public int cConnections;
            public int cControls;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = MIXER_SHORT_NAME_CHARS)]
            public string szShortName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = MIXER_LONG_NAME_CHARS)]
            public string szName;
            /// <summary>
            /// Embedded inline; its dwType is what MixerLineList.Find compares to pick wave-out and
            /// wave-in destinations.
            /// </summary>
            public Target tTarget;

            [DebuggerStepThrough]
            public override string ToString()
            {
                return $"{{LineID={dwLineID.ToString()}, Name={szName}, Type={dwComponentType}, Connections={cConnections.ToString()}, Target={tTarget.dwType.ToString()}, Src={dwSource.ToString()}, Dest={dwDestination.ToString()}, Channels={cChannels.ToString()}, Controls={cControls.ToString()}}}";
            }
        }

        /// <summary>
        /// lMinimum and lMaximum bound the values mixerSetControlDetails accepts, and the setup
        /// methods write lMaximum to reach full volume.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        public struct MIXERCONTROL
        {
            public enum MIXERCONTROL_CONTROLF : uint
            {
                DISABLED    =  0x80000000,
                MULTIPLE    =  0x00000002,
                UNIFORM     =  0x00000001
            }

            public int cbStruct;
            public int dwControlID;
            public MIXERCONTROL_CONTROLTYPE dwControlType;
            public MIXERCONTROL_CONTROLF fdwControl;
            /// <summary>
            /// Zero for single-value controls; for list controls such as MUX it is the item count,
            /// which fixes how many ints are read and written per value.
            /// </summary>
            public int cMultipleItems;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = MIXER_SHORT_NAME_CHARS)]
            public string szShortName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = MIXER_LONG_NAME_CHARS)]
            public string szName;
            public int lMinimum;
            public int lMaximum;
            /// <summary>
            /// Eleven ints of padding bring Marshal.SizeOf up to the native struct size, which
            /// mixerGetLineControls reports as cbmxctrl and uses to size its buffer.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 11, ArraySubType = UnmanagedType.AsAny)]
            public int[] reserved;

            [DebuggerStepThrough]
            public override string ToString()
            {
                return $"{{ID={dwControlID.ToString()}, Name={szName}, Type={dwControlType}, Items={cMultipleItems.ToString()}, Control={fdwControl}, Min={lMinimum.ToString()}, Max={lMaximum.ToString()}}}";
            }
        }

        /// <summary>
        /// With the ONEBYTYPE query dwControlIDOrType carries the control type, and pamxctrl points
        /// to an unmanaged buffer of cControls times cbmxctrl bytes.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        struct MIXERLINECONTROLS
        {
            public int cbStruct;
            public int dwLineID;
            public int dwControlIDOrType;
            public int cControls;
            public int cbmxctrl;
            public IntPtr pamxctrl;
        }

        /// <summary>
        /// paDetails points to one int per item (or one int for a single-value control);
        /// cMultipleItemsOrhwndOwner carries the item count when reading or writing values.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        struct MIXERCONTROLDETAILS
        {
            public int cbStruct;
            public int dwControlID;
            public int cChannels;
            public int cMultipleItemsOrhwndOwner;
            public int cbDetails;
            public IntPtr paDetails;
        }

        #endregion

        #region Mixer Constants

        /// <summary>
        /// Passed as the flags in Open to say how the id is read; MIXER means a mixer device index.
        /// </summary>
        public enum MIXER_OBJECTF : int
        {
            MIXER              = 0x00000000, 
            WAVEOUT            = 0x10000000, 
            WAVEIN             = 0x20000000, 
        }

        /// <summary>
        /// Chooses which input fields of MIXERLINE the native call reads: DESTINATION uses
        /// dwDestination, SOURCE uses dwDestination together with dwSource.
        /// </summary>
        private enum MIXER_GETLINEINFOF : int
        {
            DESTINATION          = 0x00000000,
            SOURCE               = 0x00000001,
            LINEID               = 0x00000002,
            COMPONENTTYPE        = 0x00000003,
            TARGETTYPE           = 0x00000004,
            QUERYMASK            = 0x0000000F
        }

        // http://msdn.microsoft.com/en-us/library/ms711850(VS.85).aspx
        public enum MIXERLINE_COMPONENTTYPE : int
        {
            /// <summary>
            /// Destination types start at zero and source types at 0x1000; DST_LAST and SRC_LAST
            /// share values with DST_VOICEIN and SRC_ANALOG.
            /// </summary>
            DST_FIRST            = 0x00000000,
            DST_UNDEFINED        = (DST_FIRST + 0),
            DST_DIGITAL          = (DST_FIRST + 1),
            DST_LINE             = (DST_FIRST + 2),
            DST_MONITOR          = (DST_FIRST + 3),
            DST_SPEAKERS         = (DST_FIRST + 4),
            DST_HEADPHONES       = (DST_FIRST + 5),
            DST_TELEPHONE        = (DST_FIRST + 6),
            DST_WAVEIN           = (DST_FIRST + 7),
            DST_VOICEIN          = (DST_FIRST + 8),
            DST_LAST             = (DST_FIRST + 8),

            SRC_FIRST            = 0x00001000,
            SRC_UNDEFINED        = (SRC_FIRST + 0),
            SRC_DIGITAL          = (SRC_FIRST + 1),
            SRC_LINE             = (SRC_FIRST + 2),
            SRC_MICROPHONE       = (SRC_FIRST + 3),
            SRC_SYNTHESIZER      = (SRC_FIRST + 4),
            SRC_COMPACTDISC      = (SRC_FIRST + 5),
            SRC_TELEPHONE        = (SRC_FIRST + 6),
            SRC_PCSPEAKER        = (SRC_FIRST + 7),
            SRC_WAVEOUT          = (SRC_FIRST + 8),
            SRC_AUXILIARY        = (SRC_FIRST + 9),
            SRC_ANALOG           = (SRC_FIRST + 10),
            SRC_LAST             = (SRC_FIRST + 10)
        }

        /// <summary>
        /// Control type codes are built from bit fields: class in the top nibble, subclass in the
        /// next nibble, units in the next byte and a small index in the low bits.
        /// </summary>
        private enum MIXERCONTROL_CT : uint
        {
            
            CLASS_MASK           = 0xF0000000,
            CLASS_CUSTOM         = 0x00000000,
            CLASS_METER          = 0x10000000,
            CLASS_SWITCH         = 0x20000000,
            CLASS_NUMBER         = 0x30000000,
            CLASS_SLIDER         = 0x40000000,
            CLASS_FADER          = 0x50000000,
            CLASS_TIME           = 0x60000000,
            CLASS_LIST           = 0x70000000,

            SUBCLASS_MASK        = 0x0F000000,

            SC_SWITCH_BOOLEAN    = 0x00000000,
            SC_SWITCH_BUTTON     = 0x01000000,

            SC_METER_POLLED      = 0x00000000,

            SC_TIME_MICROSECS    = 0x00000000,
            SC_TIME_MILLISECS    = 0x01000000,

            SC_LIST_SINGLE       = 0x00000000,
            SC_LIST_MULTIPLE     = 0x01000000,

            UNITS_MASK           = 0x00FF0000,
            UNITS_CUSTOM         = 0x00000000,
            UNITS_BOOLEAN        = 0x00010000,
            UNITS_SIGNED         = 0x00020000,
            UNITS_UNSIGNED       = 0x00030000,
            UNITS_DECIBELS       = 0x00040000,            // in 10ths
            UNITS_PERCENT        = 0x00050000,            // in 10ths
        }

        /// <summary>
        /// http://msdn.microsoft.com/en-us/library/ms712421(VS.85).aspx
        /// </summary>
        public enum MIXERCONTROL_CONTROLTYPE : uint
        {
            /// <summary>
            /// Each member ORs a class, an optional subclass and a unit; FADER is 0x50000000 |
            /// 0x00030000, which gives 0x50030000.
            /// </summary>
            FADER                =   (uint)MIXERCONTROL_CT.CLASS_FADER        | (uint)MIXERCONTROL_CT.UNITS_UNSIGNED,
            SLIDER               =   (uint)MIXERCONTROL_CT.CLASS_SLIDER       | (uint)MIXERCONTROL_CT.UNITS_SIGNED,
            UNSIGNEDMETER        =   (uint)MIXERCONTROL_CT.CLASS_METER        | (uint)MIXERCONTROL_CT.SC_METER_POLLED | (uint)MIXERCONTROL_CT.UNITS_UNSIGNED,
            SIGNEDMETER          =   (uint)MIXERCONTROL_CT.CLASS_METER        | (uint)MIXERCONTROL_CT.SC_METER_POLLED | (uint)MIXERCONTROL_CT.UNITS_SIGNED,
            SINGLESELECT         =   (uint)MIXERCONTROL_CT.CLASS_LIST         | (uint)MIXERCONTROL_CT.SC_LIST_SINGLE | (uint)MIXERCONTROL_CT.UNITS_BOOLEAN,
            MULTIPLESELECT       =   (uint)MIXERCONTROL_CT.CLASS_LIST         | (uint)MIXERCONTROL_CT.SC_LIST_MULTIPLE | (uint)MIXERCONTROL_CT.UNITS_BOOLEAN,
            /// <summary>
            /// Addition binds tighter than |, so BASS is 0x50000000 | (0x00030000 + 2) =
            /// 0x50030002; this equals plain addition because the low bits never overlap the class
            /// bits.
            /// </summary>
            BASS                 =   (uint)MIXERCONTROL_CT.CLASS_FADER        | (uint)MIXERCONTROL_CT.UNITS_UNSIGNED + 2,
            BOOLEAN              =   (uint)MIXERCONTROL_CT.CLASS_SWITCH       | (uint)MIXERCONTROL_CT.SC_SWITCH_BOOLEAN | (uint)MIXERCONTROL_CT.UNITS_BOOLEAN,
            BOOLEANMETER         =   (uint)MIXERCONTROL_CT.CLASS_METER        | (uint)MIXERCONTROL_CT.SC_METER_POLLED | (uint)MIXERCONTROL_CT.UNITS_BOOLEAN,
            BUTTON               =   (uint)MIXERCONTROL_CT.CLASS_SWITCH       | (uint)MIXERCONTROL_CT.SC_SWITCH_BUTTON | (uint)MIXERCONTROL_CT.UNITS_BOOLEAN,
            CUSTOM               =   (uint)MIXERCONTROL_CT.CLASS_CUSTOM       | (uint)MIXERCONTROL_CT.UNITS_CUSTOM,
            DECIBELS             =   (uint)MIXERCONTROL_CT.CLASS_NUMBER       | (uint)MIXERCONTROL_CT.UNITS_DECIBELS,                // in 10ths
            EQUALIZER            =   (uint)MIXERCONTROL_CT.CLASS_FADER        | (uint)MIXERCONTROL_CT.UNITS_UNSIGNED + 4,
            LOUDNESS             =   (uint)MIXERCONTROL_CT.CLASS_SWITCH       | (uint)MIXERCONTROL_CT.SC_SWITCH_BOOLEAN | (uint)MIXERCONTROL_CT.UNITS_BOOLEAN + 4,
            MICROTIME            =   (uint)MIXERCONTROL_CT.CLASS_TIME         | (uint)MIXERCONTROL_CT.SC_TIME_MICROSECS | (uint)MIXERCONTROL_CT.UNITS_UNSIGNED,
            MILLITIME            =   (uint)MIXERCONTROL_CT.CLASS_TIME         | (uint)MIXERCONTROL_CT.SC_TIME_MILLISECS | (uint)MIXERCONTROL_CT.UNITS_UNSIGNED,
            MIXER                =   (uint)MIXERCONTROL_CT.CLASS_LIST         | (uint)MIXERCONTROL_CT.SC_LIST_MULTIPLE | (uint)MIXERCONTROL_CT.UNITS_BOOLEAN + 1,
            MONO                 =   (uint)MIXERCONTROL_CT.CLASS_SWITCH       | (uint)MIXERCONTROL_CT.SC_SWITCH_BOOLEAN | (uint)MIXERCONTROL_CT.UNITS_BOOLEAN + 3,
            MUTE                 =   (uint)MIXERCONTROL_CT.CLASS_SWITCH       | (uint)MIXERCONTROL_CT.SC_SWITCH_BOOLEAN | (uint)MIXERCONTROL_CT.UNITS_BOOLEAN + 2,
            MUX                  =   (uint)MIXERCONTROL_CT.CLASS_LIST         | (uint)MIXERCONTROL_CT.SC_LIST_SINGLE | (uint)MIXERCONTROL_CT.UNITS_BOOLEAN + 1,
            ONOFF                =   (uint)MIXERCONTROL_CT.CLASS_SWITCH       | (uint)MIXERCONTROL_CT.SC_SWITCH_BOOLEAN | (uint)MIXERCONTROL_CT.UNITS_BOOLEAN + 1,
            PAN                  =   (uint)MIXERCONTROL_CT.CLASS_SLIDER       | (uint)MIXERCONTROL_CT.UNITS_SIGNED + 1,
            PEAKMETER            =   (uint)MIXERCONTROL_CT.CLASS_METER        | (uint)MIXERCONTROL_CT.SC_METER_POLLED | (uint)MIXERCONTROL_CT.UNITS_SIGNED + 1,
            PERCENT              =   (uint)MIXERCONTROL_CT.CLASS_NUMBER       | (uint)MIXERCONTROL_CT.UNITS_PERCENT,                // in 10ths
            QSOUNDPAN            =   (uint)MIXERCONTROL_CT.CLASS_SLIDER       | (uint)MIXERCONTROL_CT.UNITS_SIGNED + 2,
            SIGNED               =   (uint)MIXERCONTROL_CT.CLASS_NUMBER       | (uint)MIXERCONTROL_CT.UNITS_SIGNED,
            STEREOENH            =   (uint)MIXERCONTROL_CT.CLASS_SWITCH       | (uint)MIXERCONTROL_CT.SC_SWITCH_BOOLEAN | (uint)MIXERCONTROL_CT.UNITS_BOOLEAN + 5,
            TREBLE               =   (uint)MIXERCONTROL_CT.CLASS_FADER        | (uint)MIXERCONTROL_CT.UNITS_UNSIGNED + 3,
            UNSIGNED             =   (uint)MIXERCONTROL_CT.CLASS_NUMBER       | (uint)MIXERCONTROL_CT.UNITS_UNSIGNED,
            /// <summary>
            /// All thirty members have distinct values, so LoadControls, which enumerates this
            /// type, probes each line once per member and gets at most one control of each type.
            /// </summary>
            VOLUME               =   (uint)MIXERCONTROL_CT.CLASS_FADER        | (uint)MIXERCONTROL_CT.UNITS_UNSIGNED + 1

        }

        /// <summary>
        /// Only ONEBYTYPE is used, and it asks the driver for a single control of a given type on a
        /// line.
        /// </summary>
        private enum MIXER_GETLINECONTROLSF : int
        {
            ALL                    = 0x00000000,
            ONEBYID                = 0x00000001,
            ONEBYTYPE              = 0x00000002,
            QUERYMASK              = 0x0000000F
        }

        private enum MIXER_GETCONTROLDETAILSF : int
        {
            MIXER_GETCONTROLDETAILSF_VALUE        = 0x00000000,
            MIXER_GETCONTROLDETAILSF_LISTTEXT     = 0x00000001,
            MIXER_GETCONTROLDETAILSF_QUERYMASK    = 0x0000000F
        }

        private enum MIXER_SETCONTROLDETAILSF : int
        {
            MIXER_SETCONTROLDETAILSF_VALUE    = 0x00000000,
            MIXER_SETCONTROLDETAILSF_CUSTOM   = 0x00000001,
            MIXER_SETCONTROLDETAILSF_QUERYMASK    = 0x0000000F
        }

        /// <summary>
        /// Every wrapper compares the result with MMSYSERR_NOERROR and throws MMException
        /// otherwise, except mixerGetLineControls with throwOnError false and Close.
        /// MMSYSERR_INVALIDALIAS and MMSYSERR_LASTERROR share 13, so a result of 13 may format as
        /// either name.
        /// </summary>
        public enum MMRESULT : int
        {
            MMSYSERR_NOERROR		= MMSYSERR_BASE + 0,                    // no error 
            MMSYSERR_ERROR			= MMSYSERR_BASE + 1,                    // unspecified error 
            MMSYSERR_BADDEVICEID	= MMSYSERR_BASE + 2,                    // device ID out of range 
            MMSYSERR_NOTENABLED		= MMSYSERR_BASE + 3,                    // driver failed enable 
            MMSYSERR_ALLOCATED		= MMSYSERR_BASE + 4,                    // device already allocated
            MMSYSERR_INVALHANDLE	= MMSYSERR_BASE + 5,                    // device handle is invalid
            MMSYSERR_NODRIVER		= MMSYSERR_BASE + 6,                    // no device driver present
            MMSYSERR_NOMEM			= MMSYSERR_BASE + 7,                    // memory allocation error
            MMSYSERR_NOTSUPPORTED	= MMSYSERR_BASE + 8,                    // function isn't supported
            MMSYSERR_BADERRNUM		= MMSYSERR_BASE + 9,                    // error value out of range
            MMSYSERR_INVALFLAG		= MMSYSERR_BASE + 10,                   // invalid flag passed 
            MMSYSERR_INVALPARAM		= MMSYSERR_BASE + 11,                   // invalid parameter passed 
            MMSYSERR_HANDLEBUSY		= MMSYSERR_BASE + 12,                   // handle being used 
            MMSYSERR_INVALIDALIAS	= MMSYSERR_BASE + 13,                   // specified alias not found
            MMSYSERR_LASTERROR      = MMSYSERR_BASE + 13,                   // last error in range 
      
            MIXERR_INVALLINE        =  MIXERR_BASE + 0,
            MIXERR_INVALCONTROL     =  MIXERR_BASE + 1
        }

        #endregion

        #region Mixer Reflection Structures

        /// <summary>
        /// Mirrors the native target block embedded in MIXERLINE; its field order must match, since
        /// MIXERLINE is marshalled as one sequential block.
        /// </summary>
        public struct Target
        {
            public enum MIXERLINE_TARGETTYPE : int
            {
                UNDEFINED = 0,
                WAVEOUT = 1,
                WAVEIN = 2,
                MIDIOUT = 3,
                MIDIIN = 4,
                AUX = 5
            }

            public MIXERLINE_TARGETTYPE dwType;
            public int dwDeviceID;
            public Int16 wMid;
            public Int16 wPid;
            public int vDriverVersion;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = MAXPNAMELEN)]
            public string szPname;
        }
        #endregion

        #region MixMixerException

        /// <summary>
        /// Message appends the result name in brackets, e.g. "Unable to get mixer line info.
        /// (MMSYSERR_INVALHANDLE)". The one-argument constructor gives an empty base message, so
        /// Message becomes " (MMSYSERR_NOMEM)".
        /// </summary>
        [DebuggerStepThrough]
        public class MMException : Exception
        {
            private MMRESULT _res;

            public MMRESULT Result
            {
                get { return _res; }
            }

            public MMException(MMRESULT result, string message)
                : base(message)
            {
                _res = result;
            }

            public MMException(MMRESULT result)
                : this(result, "")
            {
                _res = result;
            }

            public override string Message
            {
                get { return base.Message + " (" + _res + ")"; }
            }
        }

        #endregion

        #region MixerLine, MixerControl and Collections

        /// <summary>
        /// Pairs a MIXERLINE snapshot taken when the line was loaded with the controls found on it;
        /// the snapshot is not refreshed later, and AudioMixer.LoadControls fills the control list
        /// after construction.
        /// </summary>
        [DebuggerStepThrough]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public class MixerLine
        {
            private int _hMixer;
            private MIXERLINE _line;
            private MixerControlList _conts;

            [DebuggerStepThrough]
            public MixerLine(int hMixer, MIXERLINE line)
            {
                _conts = new MixerControlList();
                _hMixer = hMixer;
                _line = line;
            }

            public MIXERLINE Line
            {
                [DebuggerStepThrough]
                get { return _line; }
            }

            public MixerControlList Controls
            {
                [DebuggerStepThrough]
                get { return _conts; }
            }

            /// <summary>
            /// Each of these checks builds a filtered list through Controls.Contains on every call,
            /// without caching.
            /// </summary>
            public bool HasCtlVolume
            {
                [DebuggerStepThrough]
                get { return Controls.Contains(MIXERCONTROL_CONTROLTYPE.VOLUME); }
            }

            public bool HasCtlMute
            {
                [DebuggerStepThrough]
                get { return Controls.Contains(MIXERCONTROL_CONTROLTYPE.MUTE); }
            }

            public bool HasCtlMUX
            {
                [DebuggerStepThrough]
                get { return Controls.Contains(MIXERCONTROL_CONTROLTYPE.MUX); }
            }

            /// <summary>
            /// Restores each control that was changed since its last Reset or AcceptChanges;
            /// untouched controls write nothing.
            /// </summary>
            public void Reset()
            {
                foreach (MixerControl c in _conts)
                    c.Reset();
            }

            [DebuggerStepThrough]
            public override string ToString()
            {
                return Line.ToString();
            }
        }

        /// <summary>
        /// Typed CollectionBase wrapper. Find by id returns the first match or null, while the
        /// type-based Find overloads always return a new list, which is empty when nothing matches.
        /// </summary>
        [DebuggerStepThrough]
        public class MixerLineList : CollectionBase
        {
            public int Add(MixerLine item)
            {
                return List.Add(item);
            }

            public MixerLine this[int index]
            {
                get { return (MixerLine)List[index]; }
                set { List[index] = value; }
            }

            public MixerLine Find(int id)
            {
                foreach (MixerLine ml in List)
                    if (ml.Line.dwLineID == id)
                        return ml;
                return null;
            }

            /// <summary>
            /// Both the component type and the target type must match; GetLineWaveOut and
            /// GetLineWaveIn use this on the destination list.
            /// </summary>
            public MixerLineList Find(MIXERLINE_COMPONENTTYPE componentType,
                Target.MIXERLINE_TARGETTYPE targetType)
            {
                MixerLineList ml = new MixerLineList();

                foreach (MixerLine l in List)
                    if (l.Line.dwComponentType == componentType &&
                        l.Line.tTarget.dwType == targetType)
                    {
                        ml.Add(l);
                    }

                return ml;
            }

            /// <summary>
            /// Adds a destination-index test, so only lines on that destination are returned.
            /// </summary>
            public MixerLineList Find(MIXERLINE_COMPONENTTYPE componentType,
                Target.MIXERLINE_TARGETTYPE targetType,
                int destination)
            {
                MixerLineList ml = new MixerLineList();

                foreach (MixerLine l in List)
                    if (l.Line.dwComponentType == componentType &&
                        l.Line.tTarget.dwType == targetType &&
                        l.Line.dwDestination == destination)
                    {
                        ml.Add(l);
                    }

                return ml;
            }

        }

        /// <summary>
        /// Wraps one device control; every Val read and write goes to the device, and only the
        /// value from before the first write is kept locally.
        /// </summary>
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [DebuggerStepThrough]
        public class MixerControl
        {
            private int _hMixer;
            private MIXERCONTROL _cont;
            /// <summary>
            /// Values read just before the first write since construction, Reset or AcceptChanges;
            /// Reset writes them back.
            /// </summary>
            private int[] _oldVal;
            /// <summary>
            /// Becomes true only after a write succeeds, because a throwing mixerSetControlDetails
            /// skips the line that sets it.
            /// </summary>
            private bool _valChanged;

            public MIXERCONTROL Control
            {
                [DebuggerStepThrough]
                get { return _cont; }
            }

            public bool HasChanges
            {
                [DebuggerStepThrough]
                get { return _valChanged; }
            }

            /// <summary>
            /// Single-value controls map Val to the raw value, while list controls map it to an
            /// item position counted from the end of the value array.
            /// </summary>
            public int Val
            {
                get
                {
                    int[] vals = mixerGetControlDetails(_hMixer, _cont);

                    // Length is 1 when cMultipleItems is 0 or 1, so the raw value is returned.
                    if (vals.Length == 1)
                        return vals[0];
                    else
                    {
                        int newVal = -1;
                        int newIdx = 0;

                        // Walks from the last element, counting positions from the end. For
                        // {0,1,0} the first step sees 0 and counts 1, then index 1 holds 1, so the
                        // result is 1. For {1,0,0} the result is 2, and it is -1 when no entry is
                        // set.
                        for (int i = vals.Length - 1; i >= 0; i--)
                        {
                            if (vals[i] == 1)
                            {
                                newVal = newIdx;
                                break;
                            }
                            newIdx++;
                        }

                        return newVal;
                    }
                }
                set
                {
                    int[] vals;

                    // A single-value control takes the value unchanged, so the range check in
                    // mixerSetControlDetails applies to it directly.
                    if (_cont.cMultipleItems == 0)
                    {
                        vals = new int[1];
                        vals[0] = value;
                    }
                    else
                    {
                        // Builds an all-zero array with 1 at the position whose distance from the
                        // end equals value; with 3 items and value 0 the array is {0,0,1}. A value
                        // outside 0 to n-1 leaves every entry zero.
                        vals = new int[_cont.cMultipleItems];

                        int newIdx = 0;

                        for (int i = vals.Length - 1; i >= 0; i--)
                        {
                            if (newIdx == value)
                                vals[i] = 1;
                            newIdx++;
                        }
                    }

                    // The old value is read only before the first change, so repeated writes keep
                    // the earliest baseline. A failed read is swallowed, and the write in finally
                    // runs in either case.
                    try
                    {
                        // Store the current value so that it can be restored.
                        if (!_valChanged)
                        {
                            _oldVal = mixerGetControlDetails(_hMixer, _cont);
                        }
                    }
                    catch
                    {
                    }
                    finally
                    {
                        // Throws on a wrong value count, on a value outside lMinimum to lMaximum,
                        // or on a native error; the exception then propagates and the change flag
                        // stays unset.
                        mixerSetControlDetails(_hMixer, _cont, vals);
                    }

                    _valChanged = true;
                }
            }

            [DebuggerStepThrough]
            public MixerControl(int hMixer, MIXERCONTROL control)
            {
                _hMixer = hMixer;
                _cont = control;
                _valChanged = false;
            }

            /// <summary>
            /// Writes the saved values back and clears the flag, so a second Reset without another
            /// change does nothing.
            /// </summary>
            public void Reset()
            {
                if (_valChanged)
                {
                    mixerSetControlDetails(_hMixer, _cont, _oldVal);
                    _valChanged = false;
                }
            }

            /// <summary>
            /// Makes the current device value the new baseline; the next write re-reads it as the
            /// value to restore.
            /// </summary>
            public void AcceptChanges()
            {
                _valChanged = false;
            }

            [DebuggerStepThrough]
            public override string ToString()
            {
                return _cont.ToString();
            }
        }

        /// <summary>
        /// Same pattern as MixerLineList; because LoadControls adds at most one control per type,
        /// Find by type returns zero or one control per line.
        /// </summary>
        [DebuggerStepThrough]
        public class MixerControlList : CollectionBase
        {
            public int Add(MixerControl item)
            {
                return List.Add(item);
            }

            public MixerControl this[int index]
            {
                get { return (MixerControl)List[index]; }
                set { List[index] = value; }
            }

            public MixerControl Find(int id)
            {
                foreach (MixerControl mc in List)
                    if (mc.Control.dwControlID == id)
                        return mc;
                return null;
            }

            public MixerControlList Find(MIXERCONTROL_CONTROLTYPE type)
            {
                MixerControlList mcl = new MixerControlList();

                foreach (MixerControl c in List)
                    if (c.Control.dwControlType == type)
                        mcl.Add(c);

                return mcl;
            }

            /// <summary>
            /// True when at least one control of the type was loaded.
            /// </summary>
            public bool Contains(MIXERCONTROL_CONTROLTYPE type)
            {
                MixerControlList mcl = Find(type);
                return mcl.Count != 0;
            }
        }

        #endregion

        #region MIXER API Functions

        /// <summary>
        /// These device counts need no open handle and pass the native result through unchanged.
        /// </summary>
        public static int WaveInGetNumDevs()
        {
            return NativeMethods.waveInGetNumDevs();
        }

        public static int WaveOutGetNumDevs()
        {
            return NativeMethods.waveOutGetNumDevs();
        }

        public static int MixerGetNumDevs()
        {
            return NativeMethods.mixerGetNumDevs();
        }

        /// <summary>
        /// Fills the input fields and cbStruct, lets the driver overwrite the whole struct with the
        /// line data, and throws MMException on any non-success result.
        /// </summary>
        private static MIXERLINE mixerGetLineInfo(int hMixer, int destination, int source, int lineID,
            MIXERLINE_COMPONENTTYPE componentType, MIXER_GETLINEINFOF query)
        {
            MIXERLINE ml = new MIXERLINE();
            ml.cbStruct = Marshal.SizeOf(ml);
            ml.dwDestination = destination;
            ml.dwSource = source;
            ml.dwLineID = lineID;
            ml.dwComponentType = componentType;

            MMRESULT res = NativeMethods.mixerGetLineInfo(hMixer, ref ml, query);
            if (res != MMRESULT.MMSYSERR_NOERROR)
                throw new MMException(res, "Unable to get mixer line info.");

            return ml;
        }

        /// <summary>
        /// Asks for exactly one control of the given type. The result is copied out of an unmanaged
        /// buffer, and when throwOnError is false a failure returns a default struct whose cbStruct
        /// is 0, which LoadControls reads as no such control.
        /// </summary>
        private static MIXERCONTROL mixerGetLineControls(int hMixer, MIXERLINE ml,
            MIXERCONTROL_CONTROLTYPE type, bool throwOnError)
        {
            MIXERCONTROL mc = new MIXERCONTROL();
            mc.cbStruct = Marshal.SizeOf(mc);

            MIXERLINECONTROLS mlc = new MIXERLINECONTROLS();
            mlc.cbStruct = Marshal.SizeOf(mlc);
            mlc.cbmxctrl = Marshal.SizeOf(mc);
            mlc.cControls = 1;
            mlc.dwLineID = ml.dwLineID;
            mlc.dwControlIDOrType = (int)type;
            // The buffer holds one MIXERCONTROL, matching cControls = 1, and the finally block
            // below releases it on every path, including the throw.
            mlc.pamxctrl = Marshal.AllocHGlobal(Marshal.SizeOf(mc));

            try
            {
                MMRESULT res = NativeMethods.mixerGetLineControls(hMixer, ref mlc,
                    MIXER_GETLINECONTROLSF.ONEBYTYPE);
                if (res == MMRESULT.MMSYSERR_NOERROR)
                {
                    mc = (MIXERCONTROL)Marshal.PtrToStructure(mlc.pamxctrl,
                        typeof(MIXERCONTROL));
                    return mc;
                }
                else if (throwOnError)
                    throw new MMException(res, "Unable to get mixer line controls.");
                else
                    return new MIXERCONTROL();
            }
            finally
            {
                Marshal.FreeHGlobal(mlc.pamxctrl);
                mlc.pamxctrl = IntPtr.Zero;
            }
        }

        /// <summary>
        /// Reads one int per item, or one int for a single-value control. With cChannels 1 a single
        /// channel value is requested, so a MUX with 4 items uses a 16-byte buffer and returns 4
        /// ints.
        /// </summary>
        private static int[] mixerGetControlDetails(int hMixer, MIXERCONTROL mc)
        {
            MIXERCONTROLDETAILS mcd = new MIXERCONTROLDETAILS();
            mcd.cbStruct = Marshal.SizeOf(mcd);
            mcd.cMultipleItemsOrhwndOwner = mc.cMultipleItems;
            mcd.cChannels = 1;
            mcd.dwControlID = mc.dwControlID;
            mcd.cbDetails = Marshal.SizeOf(typeof(int));

            // Single-value controls report zero items but still need one slot.
            int numVals = mc.cMultipleItems;
            if (numVals == 0)
                numVals = 1;

            mcd.paDetails = Marshal.AllocHGlobal(mcd.cbDetails * numVals);

            int[] vals = new int[numVals];

            try
            {
                MMRESULT res = NativeMethods.mixerGetControlDetails(hMixer, ref mcd,
                    MIXER_GETCONTROLDETAILSF.MIXER_GETCONTROLDETAILSF_VALUE);
                if (res == MMRESULT.MMSYSERR_NOERROR)
                {
                    int pos = 0;
                    // pos steps by cbDetails (4 bytes), so item i is read from offset 4 times i.
                    for (int i = 0; i < numVals; i++)
                    {
                        vals[i] = Marshal.ReadInt32(mcd.paDetails, pos);
                        pos += mcd.cbDetails;
                    }
                }
                else
                    throw new MMException(res, "Unable to get mixer control details.");
            }
            finally
            {
                // The buffer is released even when the native call fails and the method throws.
                Marshal.FreeHGlobal(mcd.paDetails);
            }

            return vals;
        }

        /// <summary>
        /// Checks the value count and range before allocating anything. For a control with lMinimum
        /// 0 and lMaximum 100, writing 101 throws ArgumentOutOfRangeException, and no native call
        /// is made.
        /// </summary>
        private static void mixerSetControlDetails(int hMixer, MIXERCONTROL mc, params int[] values)
        {
            int numVals = mc.cMultipleItems;
            if (numVals == 0)
                numVals = 1;

            if (values.Length != numVals)
                throw new ArgumentException("Number of values does not match the number of items required by the control (cMultipleItems).", "values");
            foreach (int value in values)
                if (value < mc.lMinimum || value > mc.lMaximum)
                    throw new ArgumentOutOfRangeException("values",
                        "One or more values is outside of the range that the control allows (lMinimum and lMaximum).");

            MIXERCONTROLDETAILS mcd = new MIXERCONTROLDETAILS();
            mcd.cbStruct = Marshal.SizeOf(mcd);
            mcd.cMultipleItemsOrhwndOwner = mc.cMultipleItems;
            mcd.cChannels = 1;
            mcd.dwControlID = mc.dwControlID;
            mcd.cbDetails = Marshal.SizeOf(typeof(int));
            mcd.paDetails = Marshal.AllocHGlobal(mcd.cbDetails * numVals);

            try
            {
                int pos = 0;
                for (int i = 0; i < numVals; i++)
                {
                    // Values are laid out contiguously, 4 bytes apart, in the same order as the
                    // values array.
                    Marshal.WriteInt32(mcd.paDetails, pos, values[i]);
                    pos += mcd.cbDetails;
                }

                MMRESULT res = NativeMethods.mixerSetControlDetails(hMixer, ref mcd,
                    MIXER_SETCONTROLDETAILSF.MIXER_SETCONTROLDETAILSF_VALUE);
                if (res != MMRESULT.MMSYSERR_NOERROR)
                    throw new MMException(res, "Unable to set control details.");
            }
            finally
            {
                Marshal.FreeHGlobal(mcd.paDetails);
            }
        }

        #endregion

        #region Mixer API - Setup for proxy transmit

        ///<summary>
        ///Setup the playback mixer for proxy transmit
        ///Only the wave source should be open.
        ///Wave source volume needs to be set to the max.
        ///</summary>
        ///<returns>none</returns>
        public static void SetupPlaybackMixerForProxyTransmit()
        {
            // Opens each mixer device in turn and disposes it at the end of the using block.
            // Dispose only closes the handle, so the new values stay on the device.
            int DevCnt = MixerGetNumDevs();

            for (int DevIdx = 0; DevIdx < DevCnt; DevIdx++)
            {
                using (AudioMixer mixer = new AudioMixer())
                {
                    mixer.Open(DevIdx);
                    // The first speaker destination whose target is wave-out; devices without one
                    // are skipped.
                    MixerLine lOut = mixer.GetLineWaveOut();
                    if (lOut != null)
                    {
                        MixerControlList mcl = lOut.Controls.Find(MIXERCONTROL_CONTROLTYPE.MUTE);
                        foreach (MixerControl mstc in mcl)
                            mstc.Val = 0; //Make sure speaker mute is off

                        MixerControlList mvcl = lOut.Controls.Find(MIXERCONTROL_CONTROLTYPE.VOLUME);
                        foreach (MixerControl mvc in mvcl)
                            mvc.Val = mvc.Control.lMaximum; //Set volume to max

                        // Sources holds the sources of every destination, not only the speaker
                        // one, so a source with WAVE in its name under any destination is changed
                        // here.
                        foreach (MixerLine mli in mixer.Sources)
                        {
                            // Upper-casing makes the substring tests ignore case, so "Wave Out"
                            // matches WAVE.
                            string srcName = mli.Line.szName.ToUpperInvariant();

                            if (srcName.Contains("WAVE"))
                            {  
                                MixerControlList mcs = mli.Controls.Find(MIXERCONTROL_CONTROLTYPE.MUTE);
                                foreach (MixerControl mstcs in mcs)
                                    mstcs.Val = 0; //Make sure source mute is off

                                MixerControlList mvcs = mli.Controls.Find(MIXERCONTROL_CONTROLTYPE.VOLUME);
                                foreach (MixerControl mvc in mvcs)
                                    mvc.Val = mvc.Control.lMaximum; //Set volume to max
                            }
                        }
                    }
                }
            }
        }/*SetupPlaybackMixerForProxyTransmit()*/

        ///<summary>
        ///Setup the recording mixer for proxy transmit
        ///Only the mix (MIX) source should be open (connected).
        ///The mix source (MIX) should be set to wave (WAVE) source.
        ///wave source volume needs to be set to the max.
        ///</summary>
        ///<returns>none</returns>
        public static void SetupRecordingMixerForProxyTransmit()
        {
            // Same device loop as the playback setup, but it works on the wave-in destination and
            // may also point its MUX selector.
            int DevCnt = MixerGetNumDevs();

            for (int DevIdx = 0; DevIdx < DevCnt; DevIdx++)
            {
                using (AudioMixer mixer = new AudioMixer())
                {
                    mixer.Open(DevIdx);
                    MixerLine lIn = mixer.GetLineWaveIn();
                    if (lIn != null)
                    {
                        // Stays null unless the line has a MUX whose lMaximum is above 0; only the
                        // first MUX found is used.
                        MixerControl mux = null;

                        MixerControlList muxs = lIn.Controls.Find(MIXERCONTROL_CONTROLTYPE.MUX);
                        if (muxs != null && muxs.Count >= 1)
                            if (muxs[0].Control.lMaximum > 0)
                                mux = muxs[0];

                        MixerControlList mcl = lIn.Controls.Find(MIXERCONTROL_CONTROLTYPE.MUTE);
                        foreach (MixerControl mstc in mcl)
                            mstc.Val = 0; //Make sure recording mute is off

                        MixerControlList mvcl = lIn.Controls.Find(MIXERCONTROL_CONTROLTYPE.VOLUME);
                        foreach (MixerControl mvc in mvcl)
                            mvc.Val = mvc.Control.lMaximum; //Set volume to max
 
                        // Later matching sources overwrite earlier MUX selections, so the last
                        // matching source in Sources order decides the final selection.
                        foreach (MixerLine mli in mixer.Sources)
                        {
                            string srcName = mli.Line.szName.ToUpperInvariant();

                            if (srcName.Contains("WAVE"))
                            {
                                // Only a source on the same destination as the wave-in line may be
                                // chosen; its source index goes through Val's count-from-end
                                // mapping, so with 3 items source 0 sets the last entry.
                                if (mux != null && mli.Line.dwDestination == lIn.Line.dwDestination)
                                    mux.Val = mli.Line.dwSource;

                                MixerControlList mcs = mli.Controls.Find(MIXERCONTROL_CONTROLTYPE.MUTE);
                                foreach (MixerControl mstcs in mcs)
                                    mstcs.Val = 0; //Make sure wave source mute is off
 
                                MixerControlList mvcs = mli.Controls.Find(MIXERCONTROL_CONTROLTYPE.VOLUME);
                                foreach (MixerControl mvc in mvcs)
                                    mvc.Val = mvc.Control.lMaximum; //Set volume to max
                            }
                            // This is a separate test, not an else, so a name matching both tests
                            // runs both blocks, and the MUX ends up set by this second one.
                            if (srcName.Contains("MIX") || srcName.Contains("STEREO") || srcName.Contains("MONO"))
                            {
                                if (mux != null && mli.Line.dwDestination == lIn.Line.dwDestination)
                                    mux.Val = mli.Line.dwSource;

                                MixerControlList mcs = mli.Controls.Find(MIXERCONTROL_CONTROLTYPE.MUTE);
                                foreach (MixerControl mstcs in mcs)
                                    mstcs.Val = 0; //Make sure source mute is off
 
                                MixerControlList mvcs = mli.Controls.Find(MIXERCONTROL_CONTROLTYPE.VOLUME);
                                foreach (MixerControl mvc in mvcs)
                                    mvc.Val = mvc.Control.lMaximum; //Set volume to max
                            }
                        }
                    }
                }
            }
        }/*SetupRecordingMixerForProxyTransmit()*/
        #endregion

        #region AudioMixer Class Methods

        /// <summary>
        /// Zero before Open and after Close.
        /// </summary>
        public int Handle { [DebuggerStepThrough] get { return _hMixer; } }

        /// <summary>
        /// Holds default values until Open succeeds.
        /// </summary>
        public MIXERCAPS Capabilities { [DebuggerStepThrough] get { return _caps; } }

        public MixerLineList Destinations { [DebuggerStepThrough] get { return _dests; } }

        public MixerLineList Sources { [DebuggerStepThrough] get { return _srcs; } }

        /// <summary>
        /// Only creates the empty line lists; no native call is made until Open.
        /// </summary>
        [DebuggerStepThrough]
        public AudioMixer()
        {
            _dests = new MixerLineList();
            _srcs = new MixerLineList();
        }

        /// <summary>
        /// Treats id as a mixer device index and registers no callback window.
        /// </summary>
        public void Open(int id)
        {
            Open(id, MIXER_OBJECTF.MIXER, IntPtr.Zero);
        }

        public void Open(int id, MIXER_OBJECTF idType)
        {
            Open(id, idType, IntPtr.Zero);
        }

        /// <summary>
        /// Order matters: handle, then capabilities, then destinations, then sources, because each
        /// step reads what the step before it stored.
        /// </summary>
        public void Open(int id, MIXER_OBJECTF idType, IntPtr windowHandle)
        {
            int flags = (int)idType;
            // CALLBACK_WINDOW is added only for a real window, which then receives
            // MM_MIXM_LINE_CHANGE and MM_MIXM_CONTROL_CHANGE.
            if (windowHandle != IntPtr.Zero)
                flags |= CALLBACK_WINDOW;

            MMRESULT result = NativeMethods.mixerOpen(ref _hMixer, id, windowHandle, 0, flags);
            if (result != MMRESULT.MMSYSERR_NOERROR)
                throw new MMException(result, "Unable to open mixer device ID " + id.ToString(CultureInfo.CurrentCulture));

            _caps = new MIXERCAPS();
            result = NativeMethods.mixerGetDevCaps(_hMixer, ref _caps, Marshal.SizeOf(_caps));
            if (result != MMRESULT.MMSYSERR_NOERROR)
                throw new MMException(result, "Unable to get mixer capabilities.");

            LoadDestinations();
            LoadSources();
        }

        /// <summary>
        /// Zeroing the handle makes later Close and Dispose calls do nothing; the mixerClose result
        /// is not checked, and the existing line and control objects keep the old handle value.
        /// </summary>
        public void Close()
        {
            if (_hMixer > 0)
            {
                NativeMethods.mixerClose(_hMixer);
                _hMixer = 0;
            }
        }

        /// <summary>
        /// Closes the handle once; _disposed stops repeated calls from reaching Close again.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private bool _disposed = false;

        private void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                Close();
                _disposed = true;
            }
        }
        
        /// <summary>
        /// Clearing first lets GetDebugString reload without duplicates; each destination index
        /// from 0 to cDestinations - 1 is queried, wrapped and then probed for controls.
        /// </summary>
        private void LoadDestinations()
        {
            _dests.Clear();

            for (int i = 0; i < Capabilities.cDestinations; i++)
            {
                MIXERLINE ml = mixerGetLineInfo(_hMixer, i, 0, 0, MIXERLINE_COMPONENTTYPE.DST_FIRST, MIXER_GETLINEINFOF.DESTINATION);
                MixerLine l = new MixerLine(_hMixer, ml);
                _dests.Add(l);
                LoadControls(l);
            }
        }

        /// <summary>
        /// For each destination i, sources 0 to cConnections - 1 are queried as the pair (i, c).
        /// Two destinations with 3 and 5 connections give 8 source lines, ordered by destination
        /// and then by connection.
        /// </summary>
        private void LoadSources()
        {
            _srcs.Clear();

            for (int i = 0; i < Capabilities.cDestinations; i++)
                for (int c = 0; c < Destinations[i].Line.cConnections; c++)
                {
                    MIXERLINE ml = mixerGetLineInfo(_hMixer, i, c, 0, MIXERLINE_COMPONENTTYPE.DST_FIRST, MIXER_GETLINEINFOF.SOURCE);
                    MixerLine l = new MixerLine(_hMixer, ml);
                    _srcs.Add(l);
                    LoadControls(l);
                }
        }

        /// <summary>
        /// Probes every control type on the line. Missing types come back with cbStruct 0 or throw;
        /// both are skipped, so the list holds only the controls the driver reported.
        /// </summary>
        private void LoadControls(MixerLine ml)
        {
            ml.Controls.Clear();

            foreach (MIXERCONTROL_CONTROLTYPE t in Enum.GetValues(typeof(MIXERCONTROL_CONTROLTYPE)))
            {
                try
                {
                    MIXERCONTROL mc = mixerGetLineControls(_hMixer, ml.Line, t, false);
                    if (mc.cbStruct != 0)
                    {
                        MixerControl m = new MixerControl(_hMixer, mc);
                        ml.Controls.Add(m);
                    }
                }
                catch
                {
                }
            }
        }
        #endregion

        #region Wave
 
        /// <summary>
        /// Searches the destination list again on every read.
        /// </summary>
        public bool HasWaveOut
        {
            [DebuggerStepThrough]
            get
            {
                return GetLineWaveOut() != null;
            }
        }

        public bool HasWaveIn
        {
            [DebuggerStepThrough]
            get
            {
                return GetLineWaveIn() != null;
            }
        }

        /// <summary>
        /// Returns only the first match if several destinations are speakers with a wave-out
        /// target, and null when there is none.
        /// </summary>
        public MixerLine GetLineWaveOut()
        {
            MixerLineList mlist = _dests.Find(MIXERLINE_COMPONENTTYPE.DST_SPEAKERS,
                Target.MIXERLINE_TARGETTYPE.WAVEOUT);
            if (mlist.Count >= 1)
                return mlist[0];
             return null;
        }

        /// <summary>
        /// Same rule for a wave-in destination with a wave-in target.
        /// </summary>
        public MixerLine GetLineWaveIn()
        {
            MixerLineList mlist = _dests.Find(MIXERLINE_COMPONENTTYPE.DST_WAVEIN,
                Target.MIXERLINE_TARGETTYPE.WAVEIN);
            if (mlist.Count >= 1)
                return mlist[0];
            else
                return null;
        }

        #endregion

        #region Misc

        /// <summary>
        /// Restores changed controls on all destinations first, then on all sources.
        /// </summary>
        public void Reset()
        {
            foreach (MixerLine l in _dests)
                l.Reset();

            foreach (MixerLine l in _srcs)
                l.Reset();
        }

        /// <summary>
        /// Reloads every line and control first, which replaces the objects that tracked changes,
        /// so a later Reset has nothing recorded to restore.
        /// </summary>
        public string GetDebugString()
        {
            LoadDestinations();
            LoadSources();

            // Writes each destination on its own line with its controls indented by a tab, then
            // each source of that destination with its controls, and a blank line after each
            // destination.
            string crlf = "\r\n";
            String ind = "\t";
            string res = "";

            foreach (MixerLine dest in _dests)
            {
                res += dest.ToString() + crlf;
                foreach (MixerControl c in dest.Controls)
                    res += ind + c.ToString() + crlf;

                // Sources are matched to their destination by dwDestination, so each source prints
                // under exactly one destination.
                foreach (MixerLine src in _srcs)
                    if (src.Line.dwDestination == dest.Line.dwDestination)
                    {
                        res += src.ToString() + crlf;
                        foreach (MixerControl c in src.Controls)
                            res += ind + c.ToString() + crlf;
                    }
                res += crlf;
            }
            return res;
        }
 
        #endregion
    }
}
