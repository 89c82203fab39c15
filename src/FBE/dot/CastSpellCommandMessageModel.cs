namespace FBE.dot
{
    using System.Diagnostics;

    /// <summary>
    /// dot final model CastSpellCommandMessage
    /// Fast Binary Encoding dot final model CastSpellCommandMessage
    /// </summary>

    public class CastSpellCommandMessageModel : Model
    {
        public readonly FieldModelCastSpellCommandMessage model;  ///< CastSpellCommandMessage field model
        /// <summary>
        /// The receiver dispatches on this type constant.
        /// </summary>
        public const long FBETypeConst = 3;                     ///< FBE type constant

        /// <summary>
        /// The field model sits at offset 4, leaving room for the uint32 full size before it.
        /// </summary>
        public CastSpellCommandMessageModel() : base() { model = new FieldModelCastSpellCommandMessage(Buffer, 4); }

        public CastSpellCommandMessageModel(Buffer buffer) : base(buffer) { model = new FieldModelCastSpellCommandMessage(Buffer, 4); }

        /// <summary>
        /// Get the CastSpellCommandMessage model size
        /// </summary>
        public long FBESize { get { return model.FBESize + model.FBEExtra; } }

        /// <summary>
        /// Get the CastSpellCommandMessage model type
        /// </summary>
        public long FBEType { get { return FBETypeConst; } }

        /// <summary>
        /// Check if the CastSpellCommandMessage value is valid
        /// </summary>
        public bool Verify()
        {
            // The full-size header sits 4 bytes before the field model, at the start of the
            // current frame.
            if ((Buffer.Offset + model.FBEOffset - 4) > Buffer.Size)
                return false;

            long fbeFullSize = ReadUInt32(model.FBEOffset - 4);
            // A full size smaller than the fixed struct size cannot hold the message.
            if (fbeFullSize < model.FBESize)
                return false;

            return model.Verify();
        }

        /// <summary>
        /// Create a new CastSpellCommandMessage model (begin phase)
        /// </summary>
        public long CreateBegin()
        {
            // Reserves the 4-byte full size plus the fixed part of the struct. Variable data such
            // as strings is appended after it by Set.
            return Buffer.Allocate(4 + model.FBESize);
        }

        /// <summary>
        /// Finally create a new CastSpellCommandMessage model (end phase)
        /// </summary>
        public long CreateEnd(long fbeBegin)
        {
            // The full size spans from the begin position to the current end, including the extras
            // Set appended. For example, begin 0 and a 12-byte struct allocate 16; "abc" adds 7,
            // so the full size is 23.
            long fbeEnd = Buffer.Size;
            uint fbeFullSize = (uint)(fbeEnd - fbeBegin);

            Write(model.FBEOffset - 4, fbeFullSize);

            return fbeFullSize;
        }

        /// <summary>
        /// Serialize the CastSpellCommandMessage value
        /// </summary>
        public long Serialize(global::dot.CastSpellCommandMessage value)
        {
            // Must precede Set, so the fixed part comes before any extras. CreateEnd must follow
            // Set, so the size counts those extras.
            long fbeBegin = CreateBegin();

            model.Set(value);

            return CreateEnd(fbeBegin);
        }

        /// <summary>
        /// Deserialize the CastSpellCommandMessage value
        /// </summary>
        public long Deserialize(out global::dot.CastSpellCommandMessage value)
        {
            if ((Buffer.Offset + model.FBEOffset - 4) > Buffer.Size)
            {
                // A 0 return with the default value signals failure to the caller.
                value = global::dot.CastSpellCommandMessage.Default;
                return 0;
            }

            long fbeFullSize = ReadUInt32(model.FBEOffset - 4);
            // Debug.Assert runs only in debug builds; the following check covers release builds.
            Debug.Assert((fbeFullSize >= model.FBESize), "Model is broken!");
            if (fbeFullSize < model.FBESize)
            {
                value = global::dot.CastSpellCommandMessage.Default;
                return 0;
            }

            model.Get(out value);

            // Returns the full size, header included.
            return fbeFullSize;
        }

        /// <summary>
        /// Move to the next CastSpellCommandMessage model
        /// </summary>
        public void Next(long prev)
        {
            // Only the field model moves; the buffer offset stays. Pass the previous full size to
            // reach the next message.
            model.FBEShift(prev);
        }
    }
}
