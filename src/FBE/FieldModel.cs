namespace FBE
{
    /// <summary>
    /// Fast Binary Encoding base field model: a field at an offset in the current frame of its buffer
    /// </summary>
    public abstract class FieldModel
    {
        /// <summary>
        /// Field offsets are relative to the buffer's current offset, not to the start of its
        /// array.
        /// </summary>
        protected Buffer _buffer;
        protected long _offset;

        protected FieldModel(Buffer buffer, long offset)
        {
            _buffer = buffer;
            _offset = offset;
        }

        /// <summary>
        /// Get the field offset
        /// </summary>
        public long FBEOffset { get { return _offset; } }
        /// <summary>
        /// Get the field size
        /// </summary>
        public abstract long FBESize { get; }
        /// <summary>
        /// Get the field extra size
        /// </summary>
        public virtual long FBEExtra { get { return 0; } }

        /// <summary>
        /// Shift the field offset forward
        /// </summary>
        public void FBEShift(long size) { _offset += size; }

        /// <summary>
        /// Check if the value is valid
        /// </summary>
        public virtual bool Verify() { return true; }

        /// <summary>
        /// The buffer's current offset is added on every access, so shifting the buffer moves every
        /// field with it.
        /// </summary>
        protected uint ReadUInt32(long offset) { return Buffer.ReadUInt32(_buffer.Data, _buffer.Offset + offset); }
        protected void Write(long offset, uint value) { Buffer.Write(_buffer.Data, _buffer.Offset + offset, value); }
    }
}
