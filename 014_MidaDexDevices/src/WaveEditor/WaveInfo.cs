/*
 * Holds one WAVE clip as its header fields plus its raw sample bytes, and can write it back as a
 * byte array or a file. Every header field is fixed at construction and exposed read-only. Only
 * StartTime, which starts at zero, can change afterwards; the input list and generator in this
 * document treat it as a position in milliseconds. Duration is derived from the data size and
 * format. ToArray and ToFile emit the same byte sequence: a 44-byte header followed by the sample
 * data.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace MidaDex.Devices.WaveEditor
{
    public class WaveInfo
    {
        private string _chunkID;
        private int _chunkSize;
        private string _format;
        private string _subChunk1ID;
        private int _subChunk1Size;
        private short _audioFormat;
        private short _numChannels;
        private int _sampleRate;
        private int _byteRate;
        private short _blockAlign;
        private short _bitsPerSample;
        private string _subChunk2ID;
        private int _subChunk2Size;
        private byte[] _subChunk2Data;
        /// <summary>
        /// This is the clip's position in milliseconds when clips are combined. It is not part of
        /// the file, and neither ToArray nor ToFile writes it.
        /// </summary>
        private float _startTime;



        /// <summary>
        /// Values are stored as given with no checks. The data array is kept by reference, and
        /// chunkSize and subChunk2Size are not compared with its length.
        /// </summary>
        public WaveInfo(
       string chunkID,
       int chunkSize,
       string format,
       string subChunk1ID,
       int subChunk1Size,
       short audioFormat,
       short numChannels,
       int sampleRate,
       int byteRate,
       short blockAlign,
       short bitsPerSample,
       string subChunk2ID,
       int subChunk2Size,
       byte[] subChunk2Data)
        {

            _chunkID = chunkID;
            _chunkSize = chunkSize;
            _format = format;
            _subChunk1ID = subChunk1ID;
            _subChunk1Size = subChunk1Size;
            _audioFormat = audioFormat;
            _numChannels = numChannels;
            _sampleRate = sampleRate;
            _byteRate = byteRate;
            _blockAlign = blockAlign;
            _bitsPerSample = bitsPerSample;
            _subChunk2ID = subChunk2ID;
            _subChunk2Size = subChunk2Size;
            _subChunk2Data = subChunk2Data;
            _startTime = 0;
        }

        #region public properties

        public string ChunkID
        {
            get { return this._chunkID; }
        }

        public int ChunkSize
        {
            get { return this._chunkSize; }
        }

        public string Format
        {
            get { return this._format; }
        }

        public string SubChunk1ID
        {
            get { return this._subChunk1ID; }
        }

        public int SubChunk1Size
        {
            get { return this._subChunk1Size; }
        }

        public short AudioFormat
        {
            get { return this._audioFormat; }
        }

        public short NumChannels
        {
            get { return this._numChannels; }
        }

        public int SampleRate
        {
            get { return this._sampleRate; }
        }

        public int ByteRate
        {
            get { return this._byteRate; }
        }

        public short BlockAlign
        {
            get { return this._blockAlign; }
        }

        public short BitsPerSample
        {
            get { return this._bitsPerSample; }
        }

        public string SubChunk2ID
        {
            get { return this._subChunk2ID; }
        }

        public int SubChunk2Size
        {
            get { return this._subChunk2Size; }
        }

        public byte[] SubChunk2Data
        {
            // Returns the stored array itself, so writing into it changes this clip's audio.
            get { return this._subChunk2Data; }
        }

        public float Duration
        {
            // Duration is in seconds: data bytes divided by bytes per second. For example, 88,200
            // bytes at 44,100 Hz with 2 channels of 16 bits gives 88200 / (44100 × 2 × 2) = 0.5 s.
            // Dividing by 8.0 keeps the bits-to-bytes step in floating point. A zero sample rate
            // or channel count makes the divisor zero and yields infinity or NaN.
            get { return ((float)SubChunk2Size) / (float)(SampleRate * NumChannels * (BitsPerSample / 8.0)); }
        }

        public float StartTime
        {
            get { return _startTime; }
            set { _startTime = value; }
        }
        /// <summary>
        /// Assembles the header in field order and then appends the sample data. The four ID fields
        /// come from the fixed arrays below, not from ChunkID, Format, SubChunk1ID or SubChunk2ID.
        /// Every numeric field is written from the stored values with BitConverter, in the
        /// machine's byte order.
        /// </summary>
        public byte[] ToArray()
        {
            byte[] _chunkId = new byte[4] { 82, 73, 70, 70 };
            byte[] _chunkSize = BitConverter.GetBytes(this._chunkSize);
            byte[] _format = new byte[4] { 87, 65, 86, 69 };
            byte[] _subchunk1Id = new byte[4] { 102, 109, 116, 32 };
            byte[] _subchunk1Size = BitConverter.GetBytes(this._subChunk1Size);
            byte[] _audioFormat = BitConverter.GetBytes(this._audioFormat);
            byte[] _numChannels = BitConverter.GetBytes(this._numChannels);
            byte[] _sampleRate = BitConverter.GetBytes(this._sampleRate);
            byte[] _byteRate = BitConverter.GetBytes(this._byteRate);
            byte[] _blockAlign = BitConverter.GetBytes(this._blockAlign);
            byte[] _bitsPerSample = BitConverter.GetBytes(this._bitsPerSample);
            byte[] _subChunk2 = new byte[4] { 100, 97, 116, 97 };
            byte[] _subChunk2Size = BitConverter.GetBytes(this._subChunk2Size);

            List<byte> _result = new List<byte>();
            _result.AddRange(_chunkId);
            _result.AddRange(_chunkSize);
            _result.AddRange(_format);
            _result.AddRange(_subchunk1Id);
            _result.AddRange(_subchunk1Size);
            _result.AddRange(_audioFormat);
            _result.AddRange(_numChannels);
            _result.AddRange(_sampleRate);
            _result.AddRange(_byteRate);
            _result.AddRange(_blockAlign);
            _result.AddRange(_bitsPerSample);
            _result.AddRange(_subChunk2);
            _result.AddRange(_subChunk2Size);
            // The stored array's length, not SubChunk2Size, decides how many sample bytes follow
            // the header.
            _result.AddRange(_subChunk2Data);

            return _result.ToArray();
        }

        /// <summary>
        /// Writes the same bytes as ToArray directly to fileName, field by field, without first
        /// building the whole sequence in memory.
        /// </summary>
        public void ToFile(string fileName)
        {
            byte[] _chunkId = new byte[4] { 82, 73, 70, 70 };
            byte[] _chunkSize = BitConverter.GetBytes(this._chunkSize);
            byte[] _format = new byte[4] { 87, 65, 86, 69 };
            byte[] _subchunk1Id = new byte[4] { 102, 109, 116, 32 };
            byte[] _subchunk1Size = BitConverter.GetBytes(this._subChunk1Size);
            byte[] _audioFormat = BitConverter.GetBytes(this._audioFormat);
            byte[] _numChannels = BitConverter.GetBytes(this._numChannels);
            byte[] _sampleRate = BitConverter.GetBytes(this._sampleRate);
            byte[] _byteRate = BitConverter.GetBytes(this._byteRate);
            byte[] _blockAlign = BitConverter.GetBytes(this._blockAlign);
            byte[] _bitsPerSample = BitConverter.GetBytes(this._bitsPerSample);
            byte[] _subChunk2 = new byte[4] { 100, 97, 116, 97 };
            byte[] _subChunk2Size = BitConverter.GetBytes(this._subChunk2Size);

            // Create truncates, so writing over a longer existing file leaves no old tail bytes.
            using (FileStream f = new FileStream(fileName, FileMode.Create))
            {

                f.Write(_chunkId, 0, _chunkId.Length);
                f.Write(_chunkSize, 0, _chunkSize.Length);
                f.Write(_format, 0, _format.Length);
                f.Write(_subchunk1Id, 0, _subchunk1Id.Length);
                f.Write(_subchunk1Size, 0, _subchunk1Size.Length);
                f.Write(_audioFormat, 0, _audioFormat.Length);
                f.Write(_numChannels, 0, _numChannels.Length);

                f.Write(_sampleRate, 0, _sampleRate.Length);
                f.Write(_byteRate, 0, _byteRate.Length);
                f.Write(_blockAlign, 0, _blockAlign.Length);
                f.Write(_bitsPerSample, 0, _bitsPerSample.Length);
                f.Write(_subChunk2, 0, _subChunk2.Length);
                f.Write(_subChunk2Size, 0, _subChunk2Size.Length);
                f.Write(_subChunk2Data, 0, _subChunk2Data.Length);
                f.Close();


            }
        }
        #endregion
    }

}
