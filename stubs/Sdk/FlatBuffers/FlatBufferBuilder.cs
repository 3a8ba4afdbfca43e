// Stand-in for the FlatBuffers 1.x C# API's FlatBufferBuilder: builds a buffer from its end toward its front, with shared vtables.
using System;

namespace FlatBuffers
{
    public class FlatBufferBuilder
    {
        private int _space;
        private ByteBuffer _bb;
        private int _minAlign = 1;
        private int[] _vtable = new int[16];
        private int _vtableSize = -1;
        private int _objectStart;
        private int[] _vtables = new int[16];
        private int _numVtables;
        private int _vectorNumElems;

        public FlatBufferBuilder(int initialSize)
        {
            // No size check here: with an initialSize of 0, GrowBuffer keeps doubling 0 and Prep
            // loops forever, while FlatBuffers rejects a size that is not positive.
            _space = initialSize;
            _bb = new ByteBuffer(new byte[initialSize], initialSize);
        }

        /// <summary>
        /// The current offset, counted from the end of the buffer.
        /// </summary>
        public int Offset
        {
            get { return _bb.Length - _space; }
        }

        private void Pad(int size)
        {
            _bb.PutByte(_space -= size, 0, size);
        }

        private void GrowBuffer()
        {
            var oldBuf = _bb.Data;
            int oldSize = oldBuf.Length;
            // There is no limit here: FlatBuffers throws once the buffer would pass 2 GB, while
            // here a size of 2^30 bytes or more overflows the shift.
            int newSize = oldSize << 1;
            var newBuf = new byte[newSize];
            Buffer.BlockCopy(oldBuf, 0, newBuf, newSize - oldSize, oldSize);
            _bb = new ByteBuffer(newBuf, newSize);
        }

        /// <summary>
        /// Aligns to size after additionalBytes more are written, growing the buffer as needed.
        /// </summary>
        public void Prep(int size, int additionalBytes)
        {
            if (size > _minAlign)
            {
                _minAlign = size;
            }
            int alignSize = (~(_bb.Length - _space + additionalBytes) + 1) & (size - 1);
            while (_space < alignSize + size + additionalBytes)
            {
                int oldSize = _bb.Length;
                GrowBuffer();
                _space += _bb.Length - oldSize;
            }
            if (alignSize > 0)
            {
                Pad(alignSize);
            }
        }

        public void PutByte(byte x)
        {
            _bb.PutByte(_space -= 1, x, 1);
        }

        public void PutSbyte(sbyte x)
        {
            _bb.PutSbyte(_space -= 1, x);
        }

        public void PutShort(short x)
        {
            _bb.PutShort(_space -= 2, x);
        }

        public void PutInt(int x)
        {
            _bb.PutInt(_space -= 4, x);
        }

        public void PutUint(uint x)
        {
            _bb.PutUint(_space -= 4, x);
        }

        public void PutFloat(float x)
        {
            _bb.PutFloat(_space -= 4, x);
        }

        public void AddByte(byte x)
        {
            Prep(1, 0);
            PutByte(x);
        }

        public void AddSbyte(sbyte x)
        {
            Prep(1, 0);
            PutSbyte(x);
        }

        public void AddShort(short x)
        {
            Prep(2, 0);
            PutShort(x);
        }

        public void AddInt(int x)
        {
            Prep(4, 0);
            PutInt(x);
        }

        public void AddUint(uint x)
        {
            Prep(4, 0);
            PutUint(x);
        }

        public void AddFloat(float x)
        {
            Prep(4, 0);
            PutFloat(x);
        }

        /// <summary>
        /// Writes an offset to off, relative to where it is written.
        /// </summary>
        public void AddOffset(int off)
        {
            // An off above Offset is written here as a negative relative offset; FlatBuffers
            // throws ArgumentException for it.
            Prep(sizeof(int), 0);
            PutInt(Offset - off + sizeof(int));
        }

        public void StartVector(int elemSize, int count, int alignment)
        {
            _vectorNumElems = count;
            Prep(sizeof(int), elemSize * count);
            Prep(alignment, elemSize * count);
        }

        public VectorOffset EndVector()
        {
            PutInt(_vectorNumElems);
            return new VectorOffset(Offset);
        }

        public void StartObject(int numfields)
        {
            // There is no nesting check here; FlatBuffers throws when an object is started inside
            // an unfinished one.
            if (_vtable.Length < numfields)
            {
                _vtable = new int[numfields];
            }
            _vtableSize = numfields;
            _objectStart = Offset;
        }

        private void Slot(int voffset)
        {
            _vtable[voffset] = Offset;
        }

        public void AddSbyte(int o, sbyte x, int d)
        {
            if (x != d)
            {
                AddSbyte(x);
                Slot(o);
            }
        }

        public void AddInt(int o, int x, int d)
        {
            if (x != d)
            {
                AddInt(x);
                Slot(o);
            }
        }

        public void AddUint(int o, uint x, uint d)
        {
            if (x != d)
            {
                AddUint(x);
                Slot(o);
            }
        }

        public void AddFloat(int o, float x, double d)
        {
            if (x != d)
            {
                AddFloat(x);
                Slot(o);
            }
        }

        public void AddOffset(int o, int x, int d)
        {
            if (x != d)
            {
                AddOffset(x);
                Slot(o);
            }
        }

        /// <summary>
        /// Structs are written inline, just before the field is added.
        /// </summary>
        public void AddStruct(int voffset, int x, int d)
        {
            // FlatBuffers throws unless x equals the current Offset, meaning the struct was
            // written just before; this stub only records the slot.
            if (x != d)
            {
                Slot(voffset);
            }
        }

        /// <summary>
        /// Closes the table with its vtable, reusing an equal vtable written before; returns the
        /// table's offset.
        /// </summary>
        public int EndObject()
        {
            AddInt(0);
            int vtableloc = Offset;
            int i = _vtableSize - 1;
            for (; i >= 0 && _vtable[i] == 0; i--)
            {
            }
            int trimmedSize = i + 1;
            for (; i >= 0; i--)
            {
                AddShort((short)(_vtable[i] != 0 ? vtableloc - _vtable[i] : 0));
                _vtable[i] = 0;
            }
            AddShort((short)(vtableloc - _objectStart));
            AddShort((short)((trimmedSize + 2) * sizeof(short)));

            int existingVtable = 0;
            for (i = 0; i < _numVtables && existingVtable == 0; i++)
            {
                int vt1 = _bb.Length - _vtables[i];
                int vt2 = _space;
                short len = _bb.GetShort(vt1);
                if (len != _bb.GetShort(vt2))
                {
                    continue;
                }
                bool same = true;
                for (int j = sizeof(short); j < len && same; j += sizeof(short))
                {
                    same = _bb.GetShort(vt1 + j) == _bb.GetShort(vt2 + j);
                }
                if (same)
                {
                    existingVtable = _vtables[i];
                }
            }

            if (existingVtable != 0)
            {
                _space = _bb.Length - vtableloc;
                _bb.PutInt(_space, existingVtable - vtableloc);
            }
            else
            {
                if (_numVtables == _vtables.Length)
                {
                    Array.Resize(ref _vtables, _numVtables * 2);
                }
                _vtables[_numVtables++] = Offset;
                _bb.PutInt(_bb.Length - vtableloc, Offset - vtableloc);
            }

            _vtableSize = -1;
            return vtableloc;
        }

        public void Finish(int rootTable)
        {
            Prep(_minAlign, sizeof(int));
            AddOffset(rootTable);
            _bb.Position = _space;
        }

        public void Finish(int rootTable, string fileIdentifier)
        {
            // FlatBuffers throws ArgumentException unless fileIdentifier has exactly 4 characters;
            // here a shorter one throws IndexOutOfRangeException, and a longer one has only its
            // first 4 written.
            Prep(_minAlign, sizeof(int) + 4);
            for (int i = 3; i >= 0; i--)
            {
                AddByte((byte)fileIdentifier[i]);
            }
            Finish(rootTable);
        }
    }
}
