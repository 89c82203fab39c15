namespace FBE.dot
{
    using System.Diagnostics;

    /// <summary>
    /// dot final model MessageComponent
    /// Fast Binary Encoding dot final model MessageComponent
    /// </summary>

    public class MessageComponentModel : Model
    {
        /// <summary>
        /// Body field model at offset 4; the 4 bytes before it carry the total size.
        /// </summary>
        public readonly FieldModelMessageComponent model;  ///< MessageComponent field model
        public const long FBETypeConst = 6;     ///< FBE type constant

        public MessageComponentModel() : base() { model = new FieldModelMessageComponent(Buffer, 4); }

        public MessageComponentModel(Buffer buffer) : base(buffer) { model = new FieldModelMessageComponent(Buffer, 4); }

        /// <summary>
        /// Get the MessageComponent model size
        /// </summary>
        public long FBESize { get { return model.FBESize + model.FBEExtra; } }

        /// <summary>
        /// Get the MessageComponent model type
        /// </summary>
        public long FBEType { get { return FBETypeConst; } }

        /// <summary>
        /// Check if the MessageComponent value is valid
        /// </summary>
        public bool Verify()
        {
            // Rejects the buffer before reading when the size prefix would lie beyond its end.
            if ((Buffer.Offset + model.FBEOffset - 4) > Buffer.Size)
                return false;

            long fbeFullSize = ReadUInt32(model.FBEOffset - 4);
            // A stored size smaller than the fixed body means the bytes are truncated or belong to
            // something else.
            if (fbeFullSize < model.FBESize)
                return false;

            return model.Verify();
        }

        /// <summary>
        /// Create a new MessageComponent model (begin phase)
        /// </summary>
        public long CreateBegin()
        {
            // Prefix and fixed body are reserved together; variable-length parts are appended
            // later by Set.
            return Buffer.Allocate(4 + model.FBESize);
        }

        /// <summary>
        /// Finally create a new MessageComponent model (end phase)
        /// </summary>
        public long CreateEnd(long fbeBegin)
        {
            long fbeEnd = Buffer.Size;
            // Everything from fbeBegin to the buffer end, cast to 32 bits for the prefix.
            uint fbeFullSize = (uint)(fbeEnd - fbeBegin);

            Write(model.FBEOffset - 4, fbeFullSize);

            return fbeFullSize;
        }

        /// <summary>
        /// Serialize the MessageComponent value
        /// </summary>
        public long Serialize(global::dot.MessageComponent value)
        {
            long fbeBegin = CreateBegin();

            // Must come after CreateBegin and before CreateEnd so the size covers what it writes.
            model.Set(value);

            return CreateEnd(fbeBegin);
        }

        /// <summary>
        /// Deserialize the MessageComponent value
        /// </summary>
        public long Deserialize(out global::dot.MessageComponent value)
        {
            if ((Buffer.Offset + model.FBEOffset - 4) > Buffer.Size)
            {
                value = global::dot.MessageComponent.Default;
                return 0;
            }

            long fbeFullSize = ReadUInt32(model.FBEOffset - 4);
            Debug.Assert((fbeFullSize >= model.FBESize), "Model is broken!");
            // Kept beside the assertion so release builds still reject a short size with Default
            // and 0.
            if (fbeFullSize < model.FBESize)
            {
                value = global::dot.MessageComponent.Default;
                return 0;
            }

            model.Get(out value);

            return fbeFullSize;
        }

        /// <summary>
        /// Move to the next MessageComponent model
        /// </summary>
        public void Next(long prev)
        {
            model.FBEShift(prev);
        }
    }
}
