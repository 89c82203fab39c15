using System;
using System.Text;

namespace FBE
{
    /// <summary>
    /// Fast Binary Encoding string field model: an offset to the byte count and the UTF-8 bytes, 0 for an empty string
    /// </summary>
    public class FieldModelString : FieldModelReferenceType<string>
    {
        public FieldModelString(Buffer buffer, long offset) : base(buffer, offset) {}

        /// <summary>
        /// Get the field size
        /// </summary>
        public override long FBESize { get { return 4; } }

        /// <summary>
        /// Get the field extra size
        /// </summary>
        public override long FBEExtra
        {
            get
            {
                // A field past the end of the buffer has no extra data.
                if ((_buffer.Offset + FBEOffset + FBESize) > _buffer.Size)
                    return 0;

                uint fbeStringOffset = ReadUInt32(FBEOffset);
                // Offset 0 marks an empty string. A count past the end is also treated as no
                // extra.
                if ((fbeStringOffset == 0) || ((_buffer.Offset + fbeStringOffset + 4) > _buffer.Size))
                    return 0;

                // The extra size is the 4-byte count plus the UTF-8 bytes. For example, "abc"
                // gives 4 + 3 = 7.
                return 4 + ReadUInt32(fbeStringOffset);
            }
        }

        /// <summary>
        /// Check if the string value is valid
        /// </summary>
        public override bool Verify()
        {
            // A field past the end counts as valid; Get then yields "".
            if ((_buffer.Offset + FBEOffset + FBESize) > _buffer.Size)
                return true;

            uint fbeStringOffset = ReadUInt32(FBEOffset);
            if (fbeStringOffset == 0)
                return true;
            // A string offset whose 4-byte count lies past the end is invalid.
            if ((_buffer.Offset + fbeStringOffset + 4) > _buffer.Size)
                return false;

            uint fbeStringSize = ReadUInt32(fbeStringOffset);
            // The count and every UTF-8 byte must fit inside the buffer.
            return (_buffer.Offset + fbeStringOffset + 4 + fbeStringSize) <= _buffer.Size;
        }

        /// <summary>
        /// Get the string value
        /// </summary>
        public override void Get(out string value)
        {
            // Set before any check, so every early return yields "" and never null.
            value = "";
            if (!Verify() || ((_buffer.Offset + FBEOffset + FBESize) > _buffer.Size))
                return;

            uint fbeStringOffset = ReadUInt32(FBEOffset);
            if (fbeStringOffset == 0)
                return;

            uint fbeStringSize = ReadUInt32(fbeStringOffset);
            // The string offset is relative to the current frame, like the field offset.
            value = Encoding.UTF8.GetString(_buffer.Data, (int)(_buffer.Offset + fbeStringOffset + 4), (int)fbeStringSize);
        }

        /// <summary>
        /// Set the string value
        /// </summary>
        public override void Set(string value)
        {
            // Null and "" are both stored as offset 0, so both read back as "".
            if (string.IsNullOrEmpty(value))
            {
                Write(FBEOffset, 0);
                return;
            }

            byte[] bytes = Encoding.UTF8.GetBytes(value);
            // Allocate may replace the data array, so the array is read only after this call. The
            // stored offset is relative to the current frame.
            uint fbeStringOffset = (uint)(_buffer.Allocate(4 + bytes.Length) - _buffer.Offset);
            Write(FBEOffset, fbeStringOffset);
            Write(fbeStringOffset, (uint)bytes.Length);
            Array.Copy(bytes, 0, _buffer.Data, _buffer.Offset + fbeStringOffset + 4, bytes.Length);
        }
    }
}
