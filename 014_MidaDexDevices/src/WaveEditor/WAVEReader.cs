/*
 * Loads a whole WAVE file into memory and splits it into a WaveInfo. Header fields are read from
 * fixed offsets of a 44-byte header, and the bytes after the header become the sample data. Files
 * shorter than the header are rejected with InvalidDataException, as are files whose declared data
 * size is negative or larger than what follows the header. A missing file surfaces as the
 * FileStream's own exception.
 */
using System;
using System.IO;
using System.Text;

namespace MidaDex.Devices.WaveEditor
{
    /// <summary>
    /// Static class for reading WAVE data from a file.
    /// </summary>
    class WAVEReader
    {
        /// <summary>
        /// The layout is assumed, not searched. The format block must be 16 bytes long and the data
        /// chunk must start at offset 36, so a file with other chunks before the data does not fit
        /// this layout.
        /// </summary>
        public static WaveInfo ReadFromFile(string fileName)
        {
            byte[] bytes = null;

            // The entire file is buffered at once, so memory use grows with the file's size.
            using (FileStream f = new FileStream(fileName, FileMode.Open, FileAccess.Read))
            {
                bytes = new byte[f.Length];
                f.Read(bytes, 0, (int)f.Length);
                f.Close();
            }
            if (bytes.Length < 44)
                throw new InvalidDataException("WAVE file is too short to contain a header: " + fileName);
            byte[] _chunkID_bytes = new byte[4] { bytes[0], bytes[1], bytes[2], bytes[3] };
            byte[] _chunkSize_bytes = new byte[4] { bytes[4], bytes[5], bytes[6], bytes[7] };
            byte[] _format_bytes = new byte[4] { bytes[8], bytes[9], bytes[10], bytes[11] };
            byte[] _subChunk1ID_bytes = new byte[4] { bytes[12], bytes[13], bytes[14], bytes[15] };
            byte[] _subChunk1Size_bytes = new byte[4] { bytes[16], bytes[17], bytes[18], bytes[19] };
            byte[] _audioFormat_bytes = new byte[2] { bytes[20], bytes[21] };
            byte[] _numChannels_bytes = new byte[2] { bytes[22], bytes[23] };
            byte[] _sampleRate_bytes = new byte[4] { bytes[24], bytes[25], bytes[26], bytes[27] };
            byte[] _byteRate_bytes = new byte[4] { bytes[28], bytes[29], bytes[30], bytes[31] };
            byte[] _blockAlign_bytes = new byte[2] { bytes[32], bytes[33] };
            byte[] _bitsPerSample_bytes = new byte[2] { bytes[34], bytes[35] };
            byte[] _subChunk2ID_bytes = new byte[4] { bytes[36], bytes[37], bytes[38], bytes[39] };
            byte[] _subChunk2Size_bytes = new byte[4] { bytes[40], bytes[41], bytes[42], bytes[43] };

            // ID fields are decoded as ASCII text and numbers with BitConverter, which uses the
            // machine's byte order. These values are stored but never compared with expected
            // values.
            string _chunkId = ASCIIEncoding.ASCII.GetString(_chunkID_bytes);
            int _chunkSize = BitConverter.ToInt32(_chunkSize_bytes, 0);
            string _format = ASCIIEncoding.ASCII.GetString(_format_bytes);
            string _subchunk1Id = ASCIIEncoding.ASCII.GetString(_subChunk1ID_bytes);
            int _subchunk1Size = BitConverter.ToInt32(_subChunk1Size_bytes, 0);
            short _audioFormat = BitConverter.ToInt16(_audioFormat_bytes, 0);
            short _numChannels = BitConverter.ToInt16(_numChannels_bytes, 0);
            int _sampleRate = BitConverter.ToInt32(_sampleRate_bytes, 0);
            int _byteRate = BitConverter.ToInt32(_byteRate_bytes, 0);
            short _blockAlign = BitConverter.ToInt16(_blockAlign_bytes, 0);
            short _bitsPerSample = BitConverter.ToInt16(_bitsPerSample_bytes, 0);
            string _subchunk2Id = ASCIIEncoding.ASCII.GetString(_subChunk2ID_bytes);
            int _subchunk2Size = BitConverter.ToInt32(_subChunk2Size_bytes, 0);
            // For example, a 1,044-byte file leaves 1,000 bytes after the header. A declared size
            // of 1,000 is accepted and 1,001 throws. Bytes past the declared size are ignored.
            if (_subchunk2Size < 0 || _subchunk2Size > bytes.Length - 44)
                throw new InvalidDataException("WAVE data size does not match file length: " + fileName);
            byte[] _subChunk2Data = new byte[_subchunk2Size];
            System.Array.Copy(bytes, 44, _subChunk2Data, 0, _subchunk2Size);

            return new WaveInfo(
                _chunkId,
                _chunkSize,
                _format,
                _subchunk1Id,
                _subchunk1Size,
                _audioFormat,
                _numChannels,
                _sampleRate,
                _byteRate,
                _blockAlign,
                _bitsPerSample,
                _subchunk2Id,
                _subchunk2Size,
                _subChunk2Data);
        }


    }

}
