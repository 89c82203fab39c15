namespace FBE.dot
{
    using System.Diagnostics;

    /// <summary>
    /// dot final model UpgradeBuildingCommandMessage
    /// Fast Binary Encoding dot final model UpgradeBuildingCommandMessage
    /// </summary>

    public class UpgradeBuildingCommandMessageModel : Model
    {
        /// <summary>
        /// Body field model at offset 4; the 4 bytes before it hold the total size written by
        /// CreateEnd.
        /// </summary>
        public readonly FieldModelUpgradeBuildingCommandMessage model;  ///< UpgradeBuildingCommandMessage field model
        public const long FBETypeConst = 2;                           ///< FBE type constant

        public UpgradeBuildingCommandMessageModel() : base() { model = new FieldModelUpgradeBuildingCommandMessage(Buffer, 4); }

        public UpgradeBuildingCommandMessageModel(Buffer buffer) : base(buffer) { model = new FieldModelUpgradeBuildingCommandMessage(Buffer, 4); }

        /// <summary>
        /// Get the UpgradeBuildingCommandMessage model size
        /// </summary>
        public long FBESize { get { return model.FBESize + model.FBEExtra; } }

        /// <summary>
        /// Get the UpgradeBuildingCommandMessage model type
        /// </summary>
        public long FBEType { get { return FBETypeConst; } }

        /// <summary>
        /// Check if the UpgradeBuildingCommandMessage value is valid
        /// </summary>
        public bool Verify()
        {
            // Returns false without reading when the size prefix would start past the buffer end.
            if ((Buffer.Offset + model.FBEOffset - 4) > Buffer.Size)
                return false;

            // The prefix is an unsigned 32-bit count; it must be at least the fixed body size.
            long fbeFullSize = ReadUInt32(model.FBEOffset - 4);
            if (fbeFullSize < model.FBESize)
                return false;

            return model.Verify();
        }

        /// <summary>
        /// Create a new UpgradeBuildingCommandMessage model (begin phase)
        /// </summary>
        public long CreateBegin()
        {
            // Reserves prefix and fixed body in one block; variable-length data from Set follows
            // it.
            return Buffer.Allocate(4 + model.FBESize);
        }

        /// <summary>
        /// Finally create a new UpgradeBuildingCommandMessage model (end phase)
        /// </summary>
        public long CreateEnd(long fbeBegin)
        {
            long fbeEnd = Buffer.Size;
            // Counts every byte from fbeBegin to the buffer end, including appended data,
            // truncated to 32 bits.
            uint fbeFullSize = (uint)(fbeEnd - fbeBegin);

            Write(model.FBEOffset - 4, fbeFullSize);

            return fbeFullSize;
        }

        /// <summary>
        /// Serialize the UpgradeBuildingCommandMessage value
        /// </summary>
        public long Serialize(global::dot.UpgradeBuildingCommandMessage value)
        {
            long fbeBegin = CreateBegin();

            // Must run between CreateBegin and CreateEnd so the written size covers the body.
            model.Set(value);

            return CreateEnd(fbeBegin);
        }

        /// <summary>
        /// Deserialize the UpgradeBuildingCommandMessage value
        /// </summary>
        public long Deserialize(out global::dot.UpgradeBuildingCommandMessage value)
        {
            if ((Buffer.Offset + model.FBEOffset - 4) > Buffer.Size)
            {
                value = global::dot.UpgradeBuildingCommandMessage.Default;
                return 0;
            }

            long fbeFullSize = ReadUInt32(model.FBEOffset - 4);
            Debug.Assert((fbeFullSize >= model.FBESize), "Model is broken!");
            // Without DEBUG the assertion is removed; this branch then returns Default and 0.
            if (fbeFullSize < model.FBESize)
            {
                value = global::dot.UpgradeBuildingCommandMessage.Default;
                return 0;
            }

            model.Get(out value);

            return fbeFullSize;
        }

        /// <summary>
        /// Move to the next UpgradeBuildingCommandMessage model
        /// </summary>
        public void Next(long prev)
        {
            // Moves the field model by prev bytes to read the following value in the same buffer.
            model.FBEShift(prev);
        }
    }
}
