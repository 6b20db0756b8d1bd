/*
 * Plays and records raw audio through the winmm wave API. The constructor opens a device with
 * Callback as its callback function. Start prepares a set of pinned WaveBuffers; in record mode a
 * background thread keeps handing free buffers to the device, while in playback mode Play fills a
 * free buffer and writes it. The device calls Callback when a buffer is filled or played; Callback
 * raises BufferFull or BufferEmpty and clears the buffer's InUse flag, the state shared by the
 * caller, the capture thread and the device thread. Calls go construct, Start, Play or record,
 * Stop, then Dispose.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Threading;
using System.ComponentModel;
using System.Security.Permissions;

namespace MidaDex.Devices
{
    /// <summary>
    /// Provides simple playback and record.
    /// </summary>
    public sealed class WaveAudio : IDisposable
    {
        /// <summary>
        /// Set by the open call in the constructor and reset to zero by Dispose, which checks it so
        /// the device is closed only once.
        /// </summary>
        IntPtr _hWave; // the wave in or out device
        /// <summary>
        /// Holding the delegate in a field keeps it from being garbage collected while winmm still
        /// holds its function pointer.
        /// </summary>
        NativeMethods.waveProc _callback; // defin so we can unset it
        /// <summary>
        /// Rebuilt by each Start and emptied by Stop; every buffer keeps the same index in this
        /// list as its Id.
        /// </summary>
        List<WaveBuffer> _buffers; // we allocate buffers, and the device simply uses them.
        Thread _captureThread; // to guarentee use of buffers - call sync.
        bool _record; // determine if we are using capture or playback
        /// <summary>
        /// Volatile because the capture thread polls it while Stop clears it on another thread.
        /// </summary>
        volatile bool _running; // set to true while using the devices

        /// <summary>
        /// Raised by Play just before a buffer is written, and from Callback when a recorded buffer
        /// comes back; in the callback case it runs on the device's thread.
        /// </summary>
        public event EventHandler<WaveBufferEventArgs> BufferFull;
        /// <summary>
        /// Raised from Callback when the device has finished playing a buffer; it carries a zero
        /// data pointer and length, only the buffer Id.
        /// </summary>
        public event EventHandler<WaveBufferEventArgs> BufferEmpty;

        /// <summary>
        /// Construct a new WaveAudio instance 
        /// </summary>
        public WaveAudio(int waveDeviceId, WaveFormat format, bool record)
        {
             // The delegate is created before the open call so the same instance is both passed to
             // winmm and kept in the field.
             _callback = new NativeMethods.waveProc(Callback);
            _record = record;
            NativeMethods.MMSYSERR res;
            if (_record)
                res = NativeMethods.waveInOpen
                (out _hWave, waveDeviceId, ref format, _callback, IntPtr.Zero, NativeMethods.CALLBACK_FUNCTION);
            else
                res = NativeMethods.waveOutOpen
                      (out _hWave, waveDeviceId, ref format, _callback, IntPtr.Zero, NativeMethods.CALLBACK_FUNCTION);
            // On failure there is no handle to close, so the exception leaves nothing open.
            if (res != NativeMethods.MMSYSERR.NOERROR)
                throw new Win32Exception("An error occurred when opening the soundcard device: " + res.ToString());
        }

        /// <summary>
        /// Construct a new WaveAudio instance and define the device id to use
        /// </summary>
        public WaveAudio(int waveDeviceId, WaveFormatIMAADPCM format, bool record)
        {
            
            // Same as the PCM constructor, but passes the ADPCM structure through the aliased open
            // entry points.
            _callback = new NativeMethods.waveProc(Callback);
            _record = record;
            NativeMethods.MMSYSERR res;
            if (_record)
                res = NativeMethods.waveInOpen2(out _hWave, waveDeviceId, ref format, _callback, IntPtr.Zero, NativeMethods.CALLBACK_FUNCTION);
            else
                res = NativeMethods.waveOutOpen2(out _hWave, waveDeviceId, ref format, _callback, IntPtr.Zero, NativeMethods.CALLBACK_FUNCTION);
            if (res != NativeMethods.MMSYSERR.NOERROR)
                throw new Win32Exception("An error occurred when opening the soundcard device: " + res.ToString());
        }

        #region Dispose
        /// <summary>
        /// Destructor - releases all resources associated with WaveAudio
        /// </summary>
        ~WaveAudio()
        {
            // The finalizer runs the same teardown, so a device left open is still stopped and
            // closed.
            Dispose();
        }

        /// <summary>
        /// Dispsoses of the object - use when finished
        /// </summary>
        public void Dispose()
        {
            if (_hWave != IntPtr.Zero)
            {
                // Stop runs first so all buffers are returned and unprepared before the handle is
                // closed.
                Stop();

                // close the device
                if (_record)
                    NativeMethods.waveInClose(_hWave);
                else NativeMethods.waveOutClose(_hWave);
                _hWave = IntPtr.Zero;
            }
            GC.SuppressFinalize(this);
        }
        #endregion

        #region Start Stop
        /// <summary>
        /// Call to start using this instance. Must call stop when finished to flush the device.
        /// Can call more than once to change buffers.
        /// </summary>
        [SecurityPermission(SecurityAction.LinkDemand, UnmanagedCode = true)]
        public void Start(int buffers, int bufferSize)
        {
            // While already running this call does nothing, so Stop must come first before a new
            // buffer count or size takes effect.
            if (!_running)
            {
                _buffers = new List<WaveBuffer>();
                NativeMethods.MMSYSERR res;
                for (int n = 0; n < buffers; n++)
                {
                    // Each WaveBuffer pins its header and data and stores a handle to itself in
                    // the header for Callback.
                    WaveBuffer b = new WaveBuffer(bufferSize);
                    b.InUse = false;
                    // The Id is the buffer's list index, and it is what the events report.
                    b.Id = n;
                    _buffers.Add(b);
                    if (_record)
                        res = NativeMethods.waveInPrepareHeader(_hWave, ref b.Header, Marshal.SizeOf(b.Header));
                    else res = NativeMethods.waveOutPrepareHeader(_hWave, ref b.Header, Marshal.SizeOf(b.Header));
                    if (res != NativeMethods.MMSYSERR.NOERROR)
                        throw new Win32Exception("An error occurred when creating an audio buffer: " + res.ToString());
                }

                // The flag is set before waveInStart and before the thread starts, because the
                // capture loop exits at once when it is false.
                _running = true;
                // Playback starts no thread; buffers reach the device only through Play.
                if (_record)
                {
                    res = NativeMethods.waveInStart(_hWave);
                    if (res != NativeMethods.MMSYSERR.NOERROR)
                        throw new Win32Exception("An error occurred when starting recording: " + res.ToString());

                    _captureThread = new Thread(CaptureBufferReUseLoop);
                    // As a background thread it does not keep the process alive on exit.
                    _captureThread.IsBackground = true;
                    _captureThread.Start();
                }
            }
        }

        /// <summary>
        /// Polls the buffers and queues any that are free to the recording device. For example,
        /// with three buffers, the first pass queues all three; when the device fills buffer 0,
        /// Callback raises BufferFull and clears its InUse, and a later pass queues buffer 0 again.
        /// Any exception ends the loop quietly, which stops further queuing.
        /// </summary>
        void CaptureBufferReUseLoop()
        {
            try
            {
                while (_running)
                {
                    foreach (WaveBuffer b in _buffers)
                    {
                        if (_running) // might have changed in the mean time.
                            if (!b.InUse)
                            {
                                // InUse is set before the add so that the device finishing the
                                // buffer, and Callback clearing the flag, cannot be followed by
                                // this thread setting it again.
                                b.InUse = true;
                                NativeMethods.MMSYSERR res = NativeMethods.waveInAddBuffer(_hWave, ref b.Header, Marshal.SizeOf(b.Header));
                                if (res != NativeMethods.MMSYSERR.NOERROR)
                                {
                                    // The flag is cleared on failure so Stop's wait for free
                                    // buffers does not spin on this buffer.
                                    b.InUse = false;
                                    throw new InvalidOperationException("An error occurred when adding an audio buffer: " + res.ToString());
                                }
                            }
                    }
                    // Sleep(0) gives up the rest of the time slice; the loop otherwise polls
                    // without pausing.
                    Thread.Sleep(0); // for thread switch
                }
            }
            catch { }
        }

        /// <summary>Call when finished using this instance</summary>
        [SecurityPermission(SecurityAction.LinkDemand, UnmanagedCode = true)]
        public void Stop()
        {
            if (_running)
            {
                // Clearing the flag first lets the capture loop exit; the Join then makes sure no
                // more buffers are added before waiting on the device.
                _running = false;
                // shut down thread
                if (_captureThread != null)
                {
                    _captureThread.Join();
                    _captureThread = null;
                }

                // wait for buffers.
                while (true)
                {
                    // Spins until Callback has returned every buffer, that is until no buffer has
                    // InUse set; a buffer the device never returns keeps this loop running.
                    bool found = false;
                    foreach (WaveBuffer b in _buffers)
                    {
                        if (b.InUse)
                        {
                            found = true;
                            break;
                        }
                    }
                    if (!found)
                        break;
                }

                NativeMethods.MMSYSERR res;
                if (_record)
                {
                    // Recording is stopped only after all queued buffers have come back through
                    // Callback.
                    res = NativeMethods.waveInStop(_hWave);
                    if (res != NativeMethods.MMSYSERR.NOERROR)
                        throw new Win32Exception("An error occurred when stopping recording: " + res.ToString());
                }

                // Unprepare and take down
                for (int n = 0; n < _buffers.Count; n++)
                {
                    // Each header is unprepared before the buffer's pins and self-handle are freed
                    // by Dispose.
                    WaveBuffer b = _buffers[n];
                    if (_record)
                        res = NativeMethods.waveInUnprepareHeader(_hWave, ref b.Header, Marshal.SizeOf(b.Header));
                    else res = NativeMethods.waveOutUnprepareHeader(_hWave, ref b.Header, Marshal.SizeOf(b.Header));
                    if (res != NativeMethods.MMSYSERR.NOERROR)
                        throw new Win32Exception("An error occurred when removing a buffer: " + res.ToString());
                    b.Dispose();
                }
                // Clearing the list lets Play detect the stopped state by its empty buffer set.
                _buffers.Clear();
            }
        }
        #endregion

        #region Playback
        /// <summary>Play a raw data buffer</summary>
        [SecurityPermission(SecurityAction.LinkDemand, UnmanagedCode = true)]
        public void Play(byte[] data, int length)
        {
            // Guards are checked in order: wrong mode, then no Start, then stopped.
            if (_record)
                throw new InvalidOperationException("Cannot play. This object has been initialized for recording");
            if (_buffers == null || _buffers.Count == 0)
                throw new InvalidOperationException("No buffers have been set up. Call Start first");
            if (!_running)
                throw new InvalidOperationException("Cannot play. Not Started (or have been stopped)");

            // Takes the first buffer, in list order, that the device is not currently playing.
            WaveBuffer buf = null;
            foreach (WaveBuffer b in _buffers)
                if (!b.InUse)
                {
                    buf = b;
                    break;
                }
            // Play never waits for a buffer; with two buffers both still playing, a third call
            // throws here.
            if (buf == null)
                throw new InvalidOperationException("Buffer overrun - there are no free buffers available.");

            buf.InUse = true;
            // SetData pins the caller's array itself and points the header at it, so the array's
            // contents are what the device plays until the buffer is reused.
            buf.SetData(data, length);
            // The event runs on the caller's thread, before the data is handed to the device.
            if (BufferFull != null)
                BufferFull(this, new WaveBufferEventArgs(buf.Data, length, buf.Id));
            // Once written, the buffer stays InUse until Callback gets MM_WOM_DONE for it.
            NativeMethods.MMSYSERR res = NativeMethods.waveOutWrite(_hWave, ref buf.Header, Marshal.SizeOf(buf.Header));
            if (res != NativeMethods.MMSYSERR.NOERROR)
                throw new Win32Exception("An error occurred when writing the audio buffer: " + res.ToString());
        }
        #endregion

        #region Callback
        // the callback routine we use to process bufffers
        void Callback(IntPtr hdrvr, int uMsg, int dwUser, ref NativeMethods.WAVEHDR wavhdr, int dwParam2)
        {
            // Messages other than recorded data and finished playback, such as open and close, are
            // ignored.
            GCHandle h;
            WaveBuffer buffer;
            // For recorded data, dwUser holds the GCHandle that the WaveBuffer constructor stored,
            // which leads back to the managed buffer.
            if (uMsg == NativeMethods.MM_WIM_DATA)
            {
                // get the GCHandle, get target from the handle.
                h = (GCHandle)wavhdr.dwUser;
                buffer = (WaveBuffer)h.Target;
                // Handler exceptions are swallowed so that InUse is still cleared and the buffer
                // can be queued again.
                try
                {
                    if (BufferFull != null)
                        BufferFull(this, new WaveBufferEventArgs(buffer.Data, buffer.Header.dwBytesRecorded, buffer.Id));
                }
                catch { }
                // Clearing InUse after the handler returns lets the capture loop queue the buffer
                // again, so the Data pointer in the event is meaningful only during the handler.
                buffer.InUse = false;
            }
            else if (uMsg == NativeMethods.MM_WOM_DONE)
            {
                // get the GCHandle, get target from the handle.
                h = (GCHandle)wavhdr.dwUser;
                buffer = (WaveBuffer)h.Target;
                try
                {
                    if (BufferEmpty != null)
                        BufferEmpty(this, new WaveBufferEventArgs(IntPtr.Zero, 0, buffer.Id));
                }
                catch { }
                // Freeing the buffer here lets Play reuse it and lets Stop finish its wait.
                buffer.InUse = false;
            }
        }
        #endregion

        #region Devices
        /// <summary>Get the number of WaveOut Devices. The WAVE_MAPPER will usually be used as this device ID</summary>
        public static int WaveOutDevices
        {
            get
            {
                try
                {
                    // If the native call throws, for example because the library cannot be loaded,
                    // the count is 0.
                    return NativeMethods.waveOutGetNumDevs();
                }
                catch { return 0; }
            }
        }

        /// <summary>Get the number of WaveIn Devices. You cannot use the WAVE_MAPPER for recording with these APIs.</summary>
        public static int WaveInDevices
        {
            get
            {
                try
                {
                    return NativeMethods.waveInGetNumDevs();
                }
                catch { return 0; }
            }
        }
        #endregion

        #region Device Capabilities
        /// <summary>
        /// Get the capabilities of the Wave output device (playback). 
        /// </summary>
        [SecurityPermission(SecurityAction.LinkDemand, UnmanagedCode = true)]
        public static WaveOutCaps GetWaveOutCapabilities(IntPtr waveOutDeviceId)
        {
            WaveOutCaps caps = new WaveOutCaps();
            // The structure size is passed so the native call knows how much to fill.
            NativeMethods.MMSYSERR res = NativeMethods.waveOutGetDevCaps(waveOutDeviceId, out caps, Marshal.SizeOf(caps));
            if (res != NativeMethods.MMSYSERR.NOERROR)
                throw new InvalidOperationException("Unable to get device capabilities: " + res.ToString());
            return caps;
        }

        /// <summary>
        /// Get the capabilities of the Wave Input device (record). 
        /// </summary>
        [SecurityPermission(SecurityAction.LinkDemand, UnmanagedCode = true)]
        public static WaveInCaps GetWaveInCapabilities(IntPtr waveInDeviceId)
        {
            WaveInCaps caps = new WaveInCaps();
            NativeMethods.MMSYSERR res = NativeMethods.waveInGetDevCaps(waveInDeviceId, out caps, Marshal.SizeOf(caps));
            if (res != NativeMethods.MMSYSERR.NOERROR)
                throw new InvalidOperationException("Unable to get device capabilities: " + res.ToString());
            return caps;
        }
        #endregion

        #region Native Methods - Declarations
        /// <summary>
        /// Declares the winmm entry points, constants, result codes and header structure that
        /// WaveAudio calls.
        /// </summary>
        private abstract class NativeMethods
        {
            // consts used 
            public const int WAVE_MAPPER = -1;
            /// <summary>
            /// Wave-specific result codes start at this base, giving BADFORMAT through SYNC the
            /// values 32 to 35.
            /// </summary>
            const int WAVERR_BASE = 32;
            const int MMSYSERR_BASE = 0;
            public const int MMSYSERR_NOERROR = 0;
            public const int CALLBACK_WINDOW = 0x00010000;    /* dwCallback is a HWND */
            public const int CALLBACK_FUNCTION = 0x00030000;    /* dwCallback is a FARPROC */
            public const int MM_WOM_CLOSE = 0x3BC;
            public const int MM_WOM_DONE = 0x3BD;
            public const int MM_WOM_OPEN = 0x3BB;
            public const int MM_WIM_OPEN = 0x3BE;
            public const int MM_WIM_CLOSE = 0x3BF;
            public const int MM_WIM_DATA = 0x3C0;

            /// <summary>
            /// Every import below loads from this library.
            /// </summary>
            const string mmdll = "winmm.dll";

            // external methods used
            [DllImport(mmdll)]
            public static extern MMSYSERR waveInAddBuffer(IntPtr hwi, ref WAVEHDR pwh, int cbwh);

            [DllImport(mmdll)]
            public static extern MMSYSERR waveInClose(IntPtr hwi);

            [DllImport(mmdll)]
            public static extern MMSYSERR waveInGetDevCaps(IntPtr uDeviceID, out WaveInCaps pwic, int cbwic);

            [DllImport(mmdll)]
            public static extern int waveInGetNumDevs();

            [DllImport(mmdll)]
            public static extern MMSYSERR waveInOpen(out IntPtr hwi, int uDeviceID, ref WaveFormat pwf, waveProc dwCallback
                 , IntPtr dwCallbackInstance, int fdwOpen);

            /// <summary>
            /// Binds the same native waveInOpen to a signature taking the ADPCM format structure;
            /// waveOutOpen2 does the same for output.
            /// </summary>
            [DllImport(mmdll, EntryPoint = "waveInOpen")]
            public static extern MMSYSERR waveInOpen2(out IntPtr hwi, int uDeviceID, ref WaveFormatIMAADPCM pwf, waveProc dwCallback
                 , IntPtr dwCallbackInstance, int fdwOpen);

            [DllImport(mmdll)]
            public static extern MMSYSERR waveInPrepareHeader(IntPtr hwi, ref WAVEHDR pwh, int cbwh);

            [DllImport(mmdll)]
            public static extern MMSYSERR waveInStart(IntPtr hwi);

            [DllImport(mmdll)]
            public static extern MMSYSERR waveInStop(IntPtr hwi);

            [DllImport(mmdll)]
            public static extern MMSYSERR waveInUnprepareHeader(IntPtr hwi, ref WAVEHDR pwh, int cbwh);

            [DllImport(mmdll)]
            public static extern MMSYSERR waveOutClose(IntPtr hwo);

            [DllImport(mmdll)]
            public static extern MMSYSERR waveOutGetDevCaps(IntPtr uDeviceID, out WaveOutCaps pwoc, int cbwoc);

            [DllImport(mmdll)]
            public static extern int waveOutGetNumDevs();

            [DllImport(mmdll)]
            public static extern MMSYSERR waveOutOpen(out IntPtr hwo, int uDeviceID, ref WaveFormat pwf, waveProc dwCallback
                ,IntPtr dwCallbackInstance, int fdwOpen);

            [DllImport(mmdll, EntryPoint = "waveOutOpen")]
            public static extern MMSYSERR waveOutOpen2(out IntPtr hwo, int uDeviceID, ref WaveFormatIMAADPCM pwf, waveProc dwCallback
                , IntPtr dwCallbackInstance, int fdwOpen);

            [DllImport(mmdll)]
            public static extern MMSYSERR waveOutPrepareHeader(IntPtr hwo, ref WAVEHDR pwh, int cbwh);

            [DllImport(mmdll)]
            public static extern MMSYSERR waveOutUnprepareHeader(IntPtr hwo, ref WAVEHDR pwh, int cbwh);

            [DllImport(mmdll)]
            public static extern MMSYSERR waveOutWrite(IntPtr hwo, ref WAVEHDR pwh, int cbwh);

            /// <summary>
            /// Each native call returns one of these codes; any value other than NOERROR is turned
            /// into an exception by the callers above.
            /// </summary>
            public enum MMSYSERR // see mmsystem.h - not all codes are used in this API
            {
                NOERROR         = (0),                  /* no error */
                ERROR           = (1),                  /* unspecified error */
                BADDEVICEID     = (2),                  /* device ID out of range */
                NOTENABLED      = (3),                  /* driver failed enable */
                ALLOCATED       = (4),                  /* device already allocated */
                INVALHANDLE     = (5),                  /* device handle is invalid */
                NODRIVER        = (6),                  /* no device driver present */
                NOMEM           = (7),                  /* memory allocation error */
                NOTSUPPORTED    = (8),                  /* function isn't supported */
                BADERRNUM       = (9),                  /* error value out of range */
                INVALFLAG       = (10),                 /* invalid flag passed */
                INVALPARAM      = (11),                 /* invalid parameter passed */
                HANDLEBUSY      = (12),                 /* handle being used
                                                         simultaneously on another
                                                         thread (eg callback) */
                INVALIDALIAS    = (13),                 /* specified alias not found */
                BADDB           = (14),                 /* bad registry database */
                KEYNOTFOUND     = (15),                 /* registry key not found */
                READERROR       = (16),                 /* registry read error */
                WRITEERROR      = (17),                 /* registry write error */
                DELETEERROR     = (18),                 /* registry delete error */
                VALNOTFOUND     = (19),                 /* registry value not found */
                NODRIVERCB      = (20),                 /* driver does not call DriverCallback */
                LASTERROR       = (20),                 /* last error in range */

                /* waveform output specific */
                BADFORMAT       = (WAVERR_BASE + 0),    /* unsupported wave format */
                STILLPLAYING    = (WAVERR_BASE + 1),    /* still something playing */
                UNPREPARED      = (WAVERR_BASE + 2),    /* header not prepared */
                SYNC            = (WAVERR_BASE + 3),    /* device is synchronous */
            }


            /// <summary>
            /// Sequential layout keeps the field order the native calls expect; pointer-sized
            /// fields use IntPtr so the layout follows the process bitness.
            /// </summary>
            [StructLayout(LayoutKind.Sequential)]
            public struct WAVEHDR
            {
                public IntPtr lpData;
                public int dwBufferLength;
                public int dwBytesRecorded;
                public IntPtr dwUser;
                public int dwFlags;
                public int dwLoops;
                public IntPtr lpNext;
                public IntPtr reserved;
            }
            /// <summary>
            /// Signature of the function winmm calls; Callback matches it.
            /// </summary>
            public delegate void waveProc
            (IntPtr hWave, int uMsg, int dwUser, ref WAVEHDR wavhdr, int dwParam2);
        }
        #endregion

        /// <summary>
        /// A native wave header plus its data array, with the header pinned so the device can hold
        /// its address.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough]
        sealed class WaveBuffer : IDisposable
        {
            /// <summary> Structure used by all the wave Native Methods </summary>
            internal ref NativeMethods.WAVEHDR Header { get { return ref _header[0]; } }
            readonly NativeMethods.WAVEHDR[] _header = new NativeMethods.WAVEHDR[1];
            byte[] _data;
            GCHandle _handle;
            GCHandle _dataHandle;
            int _id;
            /// <summary>
            /// Volatile because the caller, the capture thread and the device callback all read and
            /// write it.
            /// </summary>
            volatile bool _inUse;

            public int Id { get { return _id; } set { _id = value; } }
            public bool InUse { get { return _inUse; } set { _inUse = value; } }
            public IntPtr Data { get { return Header.lpData; } }

            /// <summary>
            /// Pins the header, stores a handle to this object in it, then allocates and pins a
            /// data array of the given size.
            /// </summary>
            public WaveBuffer(int size)
            {
                // The header is pinned in its array, so it stays where the device holds it until Dispose
                _handle = GCHandle.Alloc(_header, GCHandleType.Pinned);
                // A normal GCHandle lets Callback find this object from the header and keeps it
                // alive until Dispose frees the handle.
                Header.dwUser = (IntPtr)GCHandle.Alloc(this); // pass this in via Header
                SetData(new byte[size], size);
                // SetData sets the recorded count to the full size, so it is reset to 0 for a
                // fresh buffer.
                Header.dwBytesRecorded = 0;
            }

            public void Dispose()
            {
                // Passing null frees the data pin and drops the array.
                SetData(null, 0);
                // The self-handle is read out of the header and the field zeroed before freeing,
                // so it is not freed twice.
                if (Header.dwUser != IntPtr.Zero)
                {
                    GCHandle h = (GCHandle)Header.dwUser;
                    Header.dwUser = IntPtr.Zero;
                    if (h.IsAllocated)
                        h.Free();
                }
                if (_handle.IsAllocated)
                    _handle.Free();
                if (_dataHandle.IsAllocated)
                    _dataHandle.Free();
            }

            /// <summary>Set the data used by this instance</summary>
            public void SetData(byte[] data, int size)
            {
                // Any earlier data array is unpinned before the new one is pinned, so only one
                // data pin is held at a time.
                if (_dataHandle.IsAllocated)
                    _dataHandle.Free();
                _data = data;
                if (data != null)
                {
                    _dataHandle = GCHandle.Alloc(_data, GCHandleType.Pinned);
                    Header.lpData = _dataHandle.AddrOfPinnedObject();
                    Header.dwBufferLength = size;
                    // The recorded count is set to the full size, so a played buffer reports all
                    // its bytes.
                    Header.dwBytesRecorded = size;
                }
            }
        }
    }//WaveAudio


    #region WaveFormat
    /// <summary>
    /// Pack 1 keeps the fields at the byte offsets of the native wave format structure.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Ansi)]
    public struct WaveFormat
    {
        short wFormatTag;
        short nChannels;
        int nSamplesPerSec;
        int nAvgBytesPerSec;
        short nBlockAlign;
        short wBitsPerSample;
        short cbSize;

        public short FormatTag { get { return wFormatTag; } }
        public short Channels { get { return nChannels; } }
        public int SamplesPerSecond { get { return nSamplesPerSec; } }
        public int AverageBytesPerSecond { get { return nAvgBytesPerSec; } }
        public short BlockAlign { get { return nBlockAlign; } }
        public short BitsPerSample { get { return wBitsPerSample; } }
        public short Size { get { return cbSize; } }

        /// <summary>
        /// Sets up a wave format structure for PCM mode
        /// </summary>
        public WaveFormat(short format, short channels, int sampleRate, short bitsPerSample)
        {
            wFormatTag = format;
            nChannels = channels;
            nSamplesPerSec = sampleRate;
            wBitsPerSample = bitsPerSample;
            cbSize = 0;
            // Block align is channels times whole bytes per sample, and the byte rate is samples
            // per second times that; for 2 channels of 16 bits at 44100 Hz that gives 4 and
            // 176400. Integer division makes any bit depth under 8 give 0.
            nBlockAlign = (short)(nChannels * (wBitsPerSample / 8));
            nAvgBytesPerSec = nSamplesPerSec * nBlockAlign;
        }
    }
    #endregion

    #region WaveFormatIMAADPCM
    /// <summary>
    /// Defines the Wave Format Structure for IMA adpcm format
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [StructLayout(LayoutKind.Sequential, Pack = 2, CharSet = CharSet.Ansi)]
    public struct WaveFormatIMAADPCM
    {
        short wFormatTag;
        short nChannels;
        int nSamplesPerSec;
        int nAvgBytesPerSec;
        short nBlockAlign;
        short wBitsPerSample;
        short cbSize;
        short wSamplesPerBlock;

        public short FormatTag { get { return wFormatTag; } }
        public short Channels { get { return nChannels; } }
        public int SamplesPerSecond { get { return nSamplesPerSec; } }
        public int AverageBytesPerSecond { get { return nAvgBytesPerSec; } }
        public short BlockAlign { get { return nBlockAlign; } }
        public short BitsPerSample { get { return wBitsPerSample; } }
        public short Size { get { return cbSize; } }
        public short SamplesPerBlock { get { return wSamplesPerBlock; } }

        /// <summary>
        /// Sets up a wave format structure for IMA ADPCM mode
        /// </summary>
        public WaveFormatIMAADPCM(short channels, int sampleRate
            , short bitsPerSample, int averageByteRate, short blockAlign, short samplesPerBlock)
        {
            // The format tag is fixed here, unlike WaveFormat, which takes it from the caller.
            wFormatTag = 17;
            nChannels = channels;
            nSamplesPerSec = sampleRate;
            wBitsPerSample = bitsPerSample;
            nAvgBytesPerSec = averageByteRate;
            nBlockAlign = blockAlign;
            // cbSize counts the two bytes of the extra wSamplesPerBlock field.
            cbSize = 2;
            wSamplesPerBlock = samplesPerBlock;
        }
    }
    #endregion

    #region WaveBufferEventArgs

    /// <summary>Provided by full and empty wave buffer events. Full events have a full buffer, 
    /// Empty events carry no data</summary>
    [System.Diagnostics.DebuggerStepThrough]
    public class WaveBufferEventArgs : EventArgs
    {
        IntPtr _data;
        int _length;
        int _id;

        /// <summary> Partial or full audio buffer. </summary>
        public IntPtr Data { get { return _data; } }
        /// <summary> Length of data buffer </summary>
        public int Length { get { return _length; } }
        /// <summary> The id of the audio buffer </summary>
        public int Id { get { return _id; } }
        
        /// <summary> Initialize with a buffer </summary>
        public WaveBufferEventArgs(IntPtr data, int length, int id)
        {
            _data = data;
            _length = length;
            _id = id;
        }
    }
    #endregion

#region EventArgs
    /// <summary>
    /// Carries a single Zoom value fixed at construction and read back through Action.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    public class ZoomEventArgs : System.EventArgs 
	{
		private Zoom _action;
		public ZoomEventArgs (Zoom action)
		{
			this._action = action;
		}
		public Zoom Action
		{
			get
			{
				return this._action;
			}
		}
	}
#endregion
}
