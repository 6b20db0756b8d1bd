/*
 * Decides, per input stream, whether an incoming image frame should be passed on or dropped so
 * that frames go out at no more than a configured rate, and keeps rolling frame-rate statistics
 * for each stream. Each input number maps to a private StreamLimiter that holds its own timing
 * state, created the first time an image frame for that input is checked. ReadyForNextFrame is the
 * entry point: it skips limiting in some cases, otherwise records an incoming-frame sample, asks
 * the stream's limiter whether enough time has passed, and records an outgoing sample when the
 * frame passes. GetFPS turns the recorded samples into a frames-per-second figure.
 */
using MidaDex.Devices;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace DeviceProxyWorker
{
    public class FrameRateLimiter
    {

        /// <summary>
        /// Returns a new array copied from the dictionary keys while the lock is held, so callers
        /// can enumerate it while streams are being added or cleared.
        /// </summary>
        public int[] Inputs
        {
            get {
                lock (_syncRoot)
                {
                    return _streamLimiters.Keys.ToArray();
                }
            }
        }

        /// <summary>
        /// One limiter per input; every read or change of this dictionary happens under _syncRoot.
        /// </summary>
        Dictionary<int, StreamLimiter> _streamLimiters = new Dictionary<int, StreamLimiter>();
        object _syncRoot = new object();

        private IDevice _device;
        /// <summary>
        /// A value of 0 turns limiting off in ReadyForNextFrame.
        /// </summary>
        private int fps;

        public FrameRateLimiter(IDevice device, int fps)
        {
            _device = device;
            this.fps = fps;
        }
        /// <summary>
        /// Adding an input that already exists keeps its current limiter and timing state.
        /// </summary>
        public void AddStream(int stream)
        {
            lock (_syncRoot)
            if (!_streamLimiters.ContainsKey(stream))
            {
                _streamLimiters[stream] = new StreamLimiter(); 
            }
        }
        public void AddStreams(int[] streams)
        {
            if (streams != null && streams.Length > 0)
            {
                foreach (var s in streams)
                {
                    AddStream(s);
                }
            }
        }
        /// <summary>
        /// Drops every limiter, so timing and statistics start over for any input that sends frames
        /// again.
        /// </summary>
        public void DeleteStreams()
        {
            lock (_syncRoot)
            {
                _streamLimiters.Clear();
            }
        }

        /// <summary>
        /// Returns true when the frame should be passed on and false when it should be dropped.
        /// </summary>
        public bool ReadyForNextFrame(int input, DeviceDataFormat format)
        {
            // Disable frame rate limiting
            if(fps == 0)
            {
                return true;
            }
            // A device implementing ICameraFrameRate has every frame passed, whatever fps is set
            // to.
            if (_device is ICameraFrameRate)
            {
                return true;
            }
            // Only limit image frame types
            if (!FormatIsImageFrame(format))
            {
                return true;
            }
            StreamLimiter limiter;
            // AddStream takes the same lock again, which a thread already holding it may do; the
            // limiter is then used outside the lock, which is why StreamLimiter locks its own
            // queues.
            lock (_syncRoot)
            {
                AddStream(input);
                limiter = _streamLimiters[input];
            }
            
            if (FormatIsImageFrame(format))
            {
                // The Device sample is taken for every image frame that reaches this point,
                // whether or not it is passed.
                limiter.CalculateFPSDelta(FPSType.Device);
            }
            // Integer division turns the rate into a minimum interval in milliseconds, for example
            // fps 30 gives 33 ms and fps 10 gives 100 ms.
            bool ready = limiter.ReadyForNextFrame(1000 / fps);
            if (ready)
            {
                // The Limited sample is taken only for frames that are passed, so it measures the
                // output rate.
                limiter.CalculateFPSDelta(FPSType.Limited);
            }
            return ready;
        }
        public static bool FormatIsImageFrame(DeviceDataFormat f)
        {
            if (f == DeviceDataFormat.JPEG ||
                f == DeviceDataFormat.H264 ||
                f == DeviceDataFormat.MULTICASTH264 ||
                f == DeviceDataFormat.H265)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Unlike ReadyForNextFrame, an unknown input is ignored here rather than added.
        /// </summary>
        public void CalculateFPSDelta(int input, FPSType fpsType)
        {
            lock (_syncRoot)
            if (_streamLimiters.ContainsKey(input))
            {
                var limiter = _streamLimiters[input];
                limiter.CalculateFPSDelta(fpsType);
            }
            
        }
        /// <summary>
        /// Returns -1 when the input has no limiter or not enough samples.
        /// </summary>
        public double GetFPS(int input, FPSType fpsType)
        {
            lock (_syncRoot)
            if (_streamLimiters.ContainsKey(input))
            {
                var limiter = _streamLimiters[input];
                return limiter.CalculateFPS(fpsType);
            }
            return -1;
        }
        private class StreamLimiter
        {
            /// <summary>
            /// Tick count of the last frame that was passed; null until the first frame, which
            /// always passes.
            /// </summary>
            private int? _firstFrame = null;
            private int? _firstFrameDeviceFPS = null;
            private int? _firstFrameLimitedFPS = null;
            /// <summary>
            /// Milliseconds the next threshold is shortened by, so frames that passed late let the
            /// next one pass earlier.
            /// </summary>
            private int _deltaOverrun = 0;
            private int _cumulativeDelta = 0;
            Queue<int> _fpsQueueDevice = new Queue<int>();
            Queue<int> _fpsQueueLimited = new Queue<int>();

            /// <summary>
            /// With a 100 ms limit: a frame 105 ms after the last passed one passes and sets the
            /// overrun to 5, so the next needs only 95 ms; if that one passes at 96 ms, the running
            /// total becomes 5 + (96 - 100) = 1.
            /// </summary>
            public bool ReadyForNextFrame(int frameRateLimit)
            {
                if (!_firstFrame.HasValue)
                {
                    _firstFrame = Environment.TickCount;
                    return true;
                }

                int currentTicks = Environment.TickCount;
                int delta = currentTicks - _firstFrame.Value;

                if (delta >= (frameRateLimit - _deltaOverrun))
                {
                    // Calculate times that should have elapsed were not for
                    // 1ms tick resolution usually defaulted in the OS.
                    int actualDelta = delta - frameRateLimit;
                    _cumulativeDelta += actualDelta;

                    _deltaOverrun = _cumulativeDelta;

                     _firstFrame = currentTicks;

                    return true;
                }
                return false;
            }

            /// <summary>
            /// Records the milliseconds since the previous call of the same type; the first call of
            /// each type records an interval near zero because the start time was just set.
            /// </summary>
            public void CalculateFPSDelta(FPSType fpsType)
            {
                try
                {
                    switch (fpsType)
                    {
                        case FPSType.Device:
                            if (!_firstFrameDeviceFPS.HasValue)
                            {
                                _firstFrameDeviceFPS = Environment.TickCount;
                            }
                            var delta = Environment.TickCount - _firstFrameDeviceFPS.Value;
                            _firstFrameDeviceFPS = Environment.TickCount;
                            lock (_fpsQueueDevice)
                            {
                                _fpsQueueDevice.Enqueue(delta);
                                // Keeps only the 20 most recent intervals, so the reported rate
                                // follows recent behaviour.
                                if ( _fpsQueueDevice.Count > 20)
                                {
                                    _fpsQueueDevice.Dequeue();
                                }
                            }
                            break;
                        case FPSType.Limited:
                            if (!_firstFrameLimitedFPS.HasValue)
                            {
                                _firstFrameLimitedFPS = Environment.TickCount;
                            }
                            var deltaLimited = Environment.TickCount - _firstFrameLimitedFPS.Value;
                            _firstFrameLimitedFPS = Environment.TickCount;
                            lock (_fpsQueueLimited)
                            {
                                _fpsQueueLimited.Enqueue(deltaLimited);
                                if (_fpsQueueLimited.Count > 20)
                                {
                                    _fpsQueueLimited.Dequeue();
                                }
                            }
                            break;
                    }
                }
                catch (Exception ex)
                {
                    Trace.WriteLine(ex);
                }
            }
            /// <summary>
            /// Turns the average interval in milliseconds into frames per second.
            /// </summary>
            public double CalculateFPS(FPSType fpsType)
            {
                switch (fpsType)
                {
                    case FPSType.Device:
                        lock (_fpsQueueDevice)
                        {
                            if (_fpsQueueDevice.Count > 0)
                            {
                                var avg = _fpsQueueDevice.Average();
                                if (avg > 0)
                                {
                                    // For example, an average interval of 40 ms gives 25 frames
                                    // per second; -1 is returned below when there are no samples
                                    // or the average is zero.
                                    return 1000 / avg;
                                }
                            }
                        }
                        break;
                    case FPSType.Limited:
                        lock (_fpsQueueLimited)
                        {
                            if (_fpsQueueLimited.Count > 0)
                            {
                                var avg = _fpsQueueLimited.Average();
                                if (avg > 0)
                                {
                                    return 1000 / avg;
                                }
                            }
                        }
                        break;
                }
                return -1;
            }
        }

        public enum FPSType
        {
            Device,
            Limited
        }
    }
}
