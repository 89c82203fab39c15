namespace FBE.dot
{
    using System.Diagnostics;

    /// <summary>
    /// dot final model Message
    /// Fast Binary Encoding dot final model Message
    /// </summary>

    public class MessageModel : Model
    {
        /// <summary>
        /// Body field model at offset 4, behind the 4-byte total size.
        /// </summary>
        public readonly FieldModelMessage model;  ///< Message field model
        public const long FBETypeConst = 5;     ///< FBE type constant

        public MessageModel() : base() { model = new FieldModelMessage(Buffer, 4); }

        public MessageModel(Buffer buffer) : base(buffer) { model = new FieldModelMessage(Buffer, 4); }

        /// <summary>
        /// Get the Message model size
        /// </summary>
        public long FBESize { get { return model.FBESize + model.FBEExtra; } }

        /// <summary>
        /// Get the Message model type
        /// </summary>
        public long FBEType { get { return FBETypeConst; } }

        /// <summary>
        /// Check if the Message value is valid
        /// </summary>
        public bool Verify()
        {
            // Stops before reading if the size prefix would start past the buffer end.
            if ((Buffer.Offset + model.FBEOffset - 4) > Buffer.Size)
                return false;

            long fbeFullSize = ReadUInt32(model.FBEOffset - 4);
            // The stored size must cover at least the fixed body.
            if (fbeFullSize < model.FBESize)
                return false;

            return model.Verify();
        }

        /// <summary>
        /// Create a new Message model (begin phase)
        /// </summary>
        public long CreateBegin()
        {
            // Reserves the size prefix and fixed body; Set appends any variable-length data after
            // this block.
            return Buffer.Allocate(4 + model.FBESize);
        }

        /// <summary>
        /// Finally create a new Message model (end phase)
        /// </summary>
        public long CreateEnd(long fbeBegin)
        {
            long fbeEnd = Buffer.Size;
            // Includes all bytes Set appended, measured up to the current buffer end.
            uint fbeFullSize = (uint)(fbeEnd - fbeBegin);

            Write(model.FBEOffset - 4, fbeFullSize);

            return fbeFullSize;
        }

        /// <summary>
        /// Serialize the Message value
        /// </summary>
        public long Serialize(global::dot.Message value)
        {
            long fbeBegin = CreateBegin();

            model.Set(value);

            return CreateEnd(fbeBegin);
        }

        /// <summary>
        /// Deserialize the Message value
        /// </summary>
        public long Deserialize(out global::dot.Message value)
        {
            if ((Buffer.Offset + model.FBEOffset - 4) > Buffer.Size)
            {
                value = global::dot.Message.Default;
                return 0;
            }

            long fbeFullSize = ReadUInt32(model.FBEOffset - 4);
            Debug.Assert((fbeFullSize >= model.FBESize), "Model is broken!");
            // Release builds drop the assertion, so this check alone returns Default and 0.
            if (fbeFullSize < model.FBESize)
            {
                value = global::dot.Message.Default;
                return 0;
            }

            model.Get(out value);

            return fbeFullSize;
        }

        /// <summary>
        /// Move to the next Message model
        /// </summary>
        public void Next(long prev)
        {
            // Advances by prev bytes to reach the next value in the same buffer.
            model.FBEShift(prev);
        }
    }
}
