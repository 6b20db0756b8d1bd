using System;

namespace MidaDex.MediaServer.Rtmp
{
    /// <summary>
    /// Holds the raw tag body. Subclasses decode header fields from it, but ToArray writes Data
    /// back unchanged.
    /// </summary>
    public abstract class FLVTagContent
    {
        public byte[] Data { get; set; }

        public FLVTagContent() { }

        public FLVTagContent(byte[] data) : this()
        {
            this.Data = data;
        }
    }

    /// <summary>
    /// Audio tag data
    /// </summary>
    public class FLVTagAudioData : FLVTagContent
    {
        /// <summary>
        /// Format of SoundData
        /// </summary>
        public SoundFormat SoundFormat { get; set; }

        public SoundRate SoundRate { get; set; }

        public SoundSize SoundSize { get; set; }

        public SoundType SoundType { get; set; }

        /// <summary>
        /// Not only AAC
        /// </summary>
        public AACPacketType AACPacketType { get; set; }

        public FLVTagAudioData(byte[] data)
            : base(data)
        {
            if (this.Data == null || this.Data.Length < 1)
            {
                throw new System.IO.InvalidDataException("FLV audio tag data is too short.");
            }
            // Byte 0 packs format in bits 7-4, rate in bits 3-2, size in bit 1 and type in bit 0.
            // For example, 0xAF gives format 10, rate 3, size 1, type 1.
            this.SoundFormat = (SoundFormat)((this.Data[0] & 0xF0) >> 4);
            this.SoundRate = (SoundRate)((this.Data[0] & 0xC) >> 2);
            this.SoundSize = (SoundSize)((this.Data[0] & 0x2) >> 1);
            this.SoundType = (SoundType)(this.Data[0] & 0x1);
            // The second byte is taken as AACPacketType for every format. A one-byte body keeps
            // the default value.
            if (this.Data.Length > 1)
            {
                this.AACPacketType = (AACPacketType)this.Data[1];
            }
        }
    }

    public class FLVTagVideoData : FLVTagContent
    {
        /// <summary>
        /// Codec Identifier.
        /// </summary>
        public CodecId CodecId { get; set; }

        public FrameType FrameType { get; set; }

        /// <summary>
        /// Optionally for AVC
        /// </summary>
        public AVCVideoDataPacket Packet { get; set; }

        public FLVTagVideoData(byte[] data)
            : base(data)
        {
            if (this.Data == null || this.Data.Length < 1)
            {
                throw new System.IO.InvalidDataException("FLV video tag data is too short.");
            }
            // The low nibble is the codec and the high nibble is the frame type. For example, 0x17
            // gives frame type 1, codec 7.
            this.CodecId = (CodecId)(this.Data[0] & 0xF);
            this.FrameType = (FrameType)((this.Data[0] & 0xF0) >> 4);

            switch (this.CodecId)
            {
                case CodecId.H264AVC:
                    // The whole body, including byte 0, is passed on, which is why the packet
                    // reads from index 1.
                    this.Packet = new AVCVideoDataPacket(data);
                    break;
            }
        }
    }

    /// <summary>
    /// Optional AVCVIDEOPACKET
    /// 
    /// AVCVIDEOPACKET information is present when VideoTagHeader stores AVC as CodecId.
    /// PacketType represents a part of the packet type.
    /// CompositionTime is the composition time offset from Timestamp in the 
    /// FLV tag header in milliseconds.
    /// This value allows FLV processing apps to achieve AVC NALU data 
    /// decoding at a precise time with using only Timestamp and Composition Time.
    /// 
    /// Only when PacketType is AVCPacketType.NALU_NALU 
    /// Composition Time Offset is required, otherwise it is 0.
    /// </summary>
    public class AVCVideoDataPacket
    {
        public AVCPacketType PacketType { get; set; }

        /// <summary>
        /// 3 bytes
        /// for PacketType is AVC NALU
        /// otherwise 0
        /// </summary>
        public int CompositionTime { get; set; }

        public AVCVideoDataPacket(byte[] data)
        {
            // Needs the video header byte, the packet type byte and a 3-byte composition time: 5
            // bytes minimum.
            if (data == null || data.Length < 5)
            {
                throw new System.IO.InvalidDataException("AVC video packet data is too short.");
            }
            this.PacketType = (AVCPacketType)data[1];
            // Big-endian 24-bit value without sign extension. For example, 00 00 28 gives 40.
            this.CompositionTime = (((int)data[2] & 0xff) << 16) | (((int)data[3] & 0xff) << 8) | ((int)data[4] & 0xff);
        }
    }

    public class FLVTagScriptData : FLVTagContent
    {
        public AMF0String ObjectName { get; set; }

        /// <summary>
        /// ECMA(EMCAScript) Array
        /// </summary>
        public AMF0AssociativeArray ObjectProperties { get; set; }

        public FLVTagScriptData(AMF0String objectName, AMF0AssociativeArray objectProperties)
            : base()
        {
            int wPtr = 0;
            // The buffer is sized from the Size properties, so each Size must equal what the
            // matching Write emits.
            var buffer = new byte[objectName.Size + objectProperties.Size];
            objectName.Write(ref buffer, ref wPtr);
            objectProperties.Write(ref buffer, ref wPtr);

            this.ObjectName = objectName;
            this.ObjectProperties = objectProperties;
            this.Data = buffer;
        }

        public FLVTagScriptData(byte[] data)
            : base(data)
        {
            int ptr = 0;
            // Expects a string followed by an associative array. Any other AMF0 types make the
            // casts throw.
            ObjectName = (AMF0String)AMF0BufferReader.Read(data, ref ptr);
            ObjectProperties = (AMF0AssociativeArray)AMF0BufferReader.Read(data, ref ptr);
        }
    }
}
