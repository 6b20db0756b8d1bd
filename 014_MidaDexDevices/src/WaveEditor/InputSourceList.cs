using System;
using System.Collections.Generic;

namespace MidaDex.Devices.WaveEditor
{
    /// <summary>
    /// This class represents a grouping of WAV audio files and their corresponding StartTime.
    /// </summary>
    public class InputSourceList
    {
        private List<WaveInfo> _inputSource;

        public List<WaveInfo> InputSource
        {
            get { return _inputSource; }
        }

        /// <summary>
        /// Initializes the InputSourceList class.
        /// </summary>
        public InputSourceList()
        {
            _inputSource = new List<WaveInfo>();
        }

        /// <summary>
        /// Add an audio message to InputSource for encoding with all other message components.
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="startTime"></param>
        public void Add(string fileName, float startTime)
        {
            // The file is read before the overlap check, so a missing or malformed file throws
            // before anything is added.
            WaveInfo tmpWAV = WAVEReader.ReadFromFile(fileName);
            tmpWAV.StartTime = startTime;
            if (_inputSource.Count == 0)
                _inputSource.Add(tmpWAV);
            else
            {
                // Duration is in seconds while StartTime is in milliseconds, so it is scaled by
                // 1000 to get the end time of the last clip.
                float end = _inputSource[_inputSource.Count - 1].StartTime + (_inputSource[_inputSource.Count - 1].Duration * 1000);
                // A clip may start exactly where the previous one ends; any earlier start is
                // rejected, so the list stays in time order with no overlap.
                if (tmpWAV.StartTime >= end)
                {
                    _inputSource.Add(tmpWAV);
                }
                else
                {
                    throw new ArgumentOutOfRangeException("StartTime", "Cannot have overlapping audio - check StartTime and Duration.");
                }
            }
        }
    }
}
