// Stand-in for the FlatBuffers 1.x C# API's ByteBuffer: a little-endian byte array with a read position.
using System;
using System.Buffers.Binary;

namespace FlatBuffers
{
    public class ByteBuffer
    {
        private readonly byte[] _buffer;

        public ByteBuffer(byte[] buffer, int pos)
        {
            _buffer = buffer;
            Position = pos;
        }

        public int Position { get; set; }

        public int Length
        {
            get { return _buffer.Length; }
        }

        public byte[] Data
        {
            get { return _buffer; }
        }

        public byte Get(int index)
        {
            return _buffer[index];
        }

        public sbyte GetSbyte(int index)
        {
            return (sbyte)_buffer[index];
        }

        public short GetShort(int index)
        {
            return BinaryPrimitives.ReadInt16LittleEndian(_buffer.AsSpan(index));
        }

        public int GetInt(int index)
        {
            return BinaryPrimitives.ReadInt32LittleEndian(_buffer.AsSpan(index));
        }

        public uint GetUint(int index)
        {
            return BinaryPrimitives.ReadUInt32LittleEndian(_buffer.AsSpan(index));
        }

        public float GetFloat(int index)
        {
            return BinaryPrimitives.ReadSingleLittleEndian(_buffer.AsSpan(index));
        }

        public void PutByte(int offset, byte value, int count)
        {
            for (int i = 0; i < count; i++)
            {
                _buffer[offset + i] = value;
            }
        }

        public void PutSbyte(int offset, sbyte value)
        {
            _buffer[offset] = (byte)value;
        }

        public void PutShort(int offset, short value)
        {
            BinaryPrimitives.WriteInt16LittleEndian(_buffer.AsSpan(offset), value);
        }

        public void PutInt(int offset, int value)
        {
            BinaryPrimitives.WriteInt32LittleEndian(_buffer.AsSpan(offset), value);
        }

        public void PutUint(int offset, uint value)
        {
            BinaryPrimitives.WriteUInt32LittleEndian(_buffer.AsSpan(offset), value);
        }

        public void PutFloat(int offset, float value)
        {
            BinaryPrimitives.WriteSingleLittleEndian(_buffer.AsSpan(offset), value);
        }
    }
}
