using System;
using System.Collections.Generic;

namespace MidaDex.Devices.WaveEditor
{
    public class WAVEGenerator
    {
        /// <summary>
        /// Create a WaveData object of silence to be used for padding specific portions of a WVE file.
        /// </summary>
        /// <param name="channels"></param>
        /// <param name="samplerate"></param>
        /// <param name="bitspersample"></param>
        /// <param name="duration"></param>
        /// <returns></returns>
        static WaveInfo WAVGenerateSilence(short channels, int samplerate, short bitspersample, float duration)
        {
            try
            {

                short _audioformat = 1;
                int _subchunk1size = 16;
                short _numchannels = channels;
                int _samplerate = samplerate;
                short _bitspersample = bitspersample;
                // Integer division means bits per sample below 8 give a byte rate of zero, e.g.
                // 8000 Hz, 1 channel, 16 bits gives 16000 bytes per second.
                int _byterate = _samplerate * _numchannels * (_bitspersample / 8);
                short _blockalign = (short)(_numchannels * (_bitspersample / 8));


                //size in bytes
                int _subchunk2size = (int)((duration / 1000f) * samplerate) * _blockalign;

                // RIFF size counts the "WAVE" tag plus both chunk headers and bodies: for 8000
                // data bytes, 4 + 24 + 8008 = 8036.
                int _chunksize = 4 + (8 + _subchunk1size) + (8 + _subchunk2size);
                byte[] _subchunk2data = new byte[_subchunk2size];

                for (int idx = 0; idx < _subchunk2data.Length; ++idx)
                {
                    // 128 is the midpoint of unsigned 8-bit PCM; wider samples are signed, silent at 0.
                    _subchunk2data[idx] = (byte)(bitspersample == 8 ? 128 : 0);
                }

                return new WaveInfo(
                    "RIFF",
                    _chunksize,
                    "WAVE",
                    "fmt ",
                    _subchunk1size,
                    _audioformat,
                    _numchannels,
                    samplerate,
                    _byterate,
                    _blockalign,
                    bitspersample,
                    "data",
                    _subchunk2size,
                    _subchunk2data);
            }
            catch (System.Exception)
            {
                // Any failure yields null, which is then added to the combined list.
                return null;
            }
        }


        /// <summary>
        /// Joins clips in array order, inserting silence for gaps, and takes the header fields of
        /// the first clip for the result.
        /// </summary>
        static WaveInfo WAVCombine(params WaveInfo[] info)
        {
            int idx = -1;

            //Check to make sure all objects are not null
            if ((idx = Array.IndexOf(info, null)) > -1)
            {
                throw new ArgumentNullException("info[" + idx + "]");
            }

            //Generate Silence if needed
            List<WaveInfo> _waveInfo = new List<WaveInfo>();
            for (int i = 0; i < info.Length; i++)
            {
                // The first clip is measured from time zero, so its StartTime becomes leading
                // silence.
                float end = -1;

                if (i == 0)
                {
                    end = 0f;
                }
                else
                    end = info[i - 1].StartTime + (info[i - 1].Duration * 1000);

                if (info[i].StartTime >= end)
                {
                    //and generate enough silence between the two times
                    float r = info[i].StartTime - end; // end and start

                    // Silence always uses the first clip's format, so all clips are assumed to
                    // share channels, rate and bit depth.
                    _waveInfo.Add(WAVGenerateSilence(info[0].NumChannels, info[0].SampleRate, info[0].BitsPerSample, r));
                    _waveInfo.Add(info[i]);
                }
                else
                {
                    // An overlapping clip is still accepted when its StartTime is 0.
                    if (info[i].StartTime == 0)
                    {
                        _waveInfo.Add(info[i]);
                    }
                    else
                    {
                        throw new ArgumentOutOfRangeException("StartTime", "Cannot have overlapping audio - check StartTime and Duration.");
                    }
                }
            }
            //now _waveInfo has the whole lot.

            //Consolidate data blocks
            int subchunk2size = 0;
            byte[] subchunk2data = null;

            foreach (WaveInfo w in _waveInfo)
            {
                WaveInfo wi = w;
                subchunk2size += wi.SubChunk2Size;
            }

            subchunk2data = new byte[subchunk2size];

            int c = 0;
            foreach (WaveInfo w in _waveInfo)
            {
                WaveInfo wi = w;
                Array.Copy(wi.SubChunk2Data, 0, subchunk2data, c, wi.SubChunk2Data.Length);
                c += wi.SubChunk2Data.Length;
            }

            WaveInfo temp = info[0];
            // ChunkSize is recomputed for the combined data length.
            WaveInfo res = new WaveInfo(
                temp.ChunkID,
                4 + (8 + temp.SubChunk1Size) + (8 + subchunk2size),
                temp.Format,
                temp.SubChunk1ID,
                temp.SubChunk1Size,
                temp.AudioFormat,
                temp.NumChannels,
                temp.SampleRate,
                temp.ByteRate,
                temp.BlockAlign,
                temp.BitsPerSample,
                temp.SubChunk2ID,
                subchunk2size,
                subchunk2data);

            return res;
        }


        /// <summary>
        /// Returns of byte[] of WAVE data encapsulated in an indivual WaveData
        /// object that can be used for TWO-WAY audio when multiple .wav files are inputted.
        /// </summary>
        /// <param name="waveList"></param>
        /// <returns></returns>
        public static WaveInfo Encode(InputSourceList inputList)
        {
            // The list's own order is used, which Add keeps sorted by StartTime.
            return WAVCombine(inputList.InputSource.ToArray());
        }
    }
}
