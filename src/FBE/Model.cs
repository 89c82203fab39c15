namespace FBE
{
    /// <summary>
    /// Fast Binary Encoding base model: reads and writes a message in its buffer
    /// </summary>
    public class Model
    {
        /// <summary>
        /// Model buffer
        /// </summary>
        public Buffer Buffer { get; }

        public Model() : this(new Buffer()) {}
        /// <summary>
        /// The buffer is kept by reference, so models built on one buffer write into the same
        /// bytes.
        /// </summary>
        public Model(Buffer buffer) { Buffer = buffer; }

        /// <summary>
        /// Attach the model to the given bytes, starting at the given offset
        /// </summary>
        public void Attach(byte[] buffer, long offset) { Buffer.Attach(buffer, offset); }

        /// <summary>
        /// Offsets are relative to the buffer's current offset.
        /// </summary>
        protected uint ReadUInt32(long offset) { return Buffer.ReadUInt32(Buffer.Data, Buffer.Offset + offset); }
        protected void Write(long offset, uint value) { Buffer.Write(Buffer.Data, Buffer.Offset + offset, value); }
    }
}
