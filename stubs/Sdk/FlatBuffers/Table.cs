// Stand-in for the FlatBuffers 1.x C# API's Table: base of a table read through its vtable from a buffer.
using System.Text;

namespace FlatBuffers
{
    public abstract class Table
    {
        protected int bb_pos;
        protected ByteBuffer bb;

        /// <summary>
        /// The position of a field relative to the table, or 0 when the field is not present.
        /// </summary>
        protected int __offset(int vtableOffset)
        {
            int vtable = bb_pos - bb.GetInt(bb_pos);
            return vtableOffset < bb.GetShort(vtable) ? (int)bb.GetShort(vtable + vtableOffset) : 0;
        }

        protected int __indirect(int offset)
        {
            return offset + bb.GetInt(offset);
        }

        protected string __string(int offset)
        {
            offset += bb.GetInt(offset);
            int len = bb.GetInt(offset);
            return Encoding.UTF8.GetString(bb.Data, offset + sizeof(int), len);
        }

        protected int __vector_len(int offset)
        {
            offset += bb_pos;
            offset += bb.GetInt(offset);
            return bb.GetInt(offset);
        }

        protected int __vector(int offset)
        {
            offset += bb_pos;
            return offset + bb.GetInt(offset) + sizeof(int);
        }

        protected static bool __has_identifier(ByteBuffer bb, string ident)
        {
            if (ident.Length != 4)
            {
                return false;
            }
            for (int i = 0; i < 4; i++)
            {
                if (ident[i] != (char)bb.Get(bb.Position + sizeof(int) + i))
                {
                    return false;
                }
            }
            return true;
        }
    }
}
