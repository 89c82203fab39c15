namespace FBE
{
    /// <summary>
    /// Fast Binary Encoding int field model: 4 bytes in place
    /// </summary>
    public class FieldModelInt32 : FieldModelValueType<int>
    {
        public FieldModelInt32(Buffer buffer, long offset) : base(buffer, offset) {}

        /// <summary>
        /// Get the field size
        /// </summary>
        public override long FBESize { get { return 4; } }

        /// <summary>
        /// Create a new field model
        /// </summary>
        public override FieldModelValueType<int> Clone() { return new FieldModelInt32(_buffer, _offset); }

        /// <summary>
        /// Get the value
        /// </summary>
        public override void Get(out int value) { Get(out value, 0); }
        public override void Get(out int value, int defaults)
        {
            // A field whose 4 bytes lie past the buffer size yields the defaults. For example,
            // buffer offset 0, field at 8 and size 10 give 8 + 4 = 12 > 10.
            if ((_buffer.Offset + FBEOffset + FBESize) > _buffer.Size)
            {
                value = defaults;
                return;
            }

            // Stored as uint. Casting back keeps the bit pattern, so negative values round-trip.
            value = (int)ReadUInt32(FBEOffset);
        }

        /// <summary>
        /// Set the value
        /// </summary>
        public override void Set(int value) { Write(FBEOffset, (uint)value); }
    }
}
