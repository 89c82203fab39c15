namespace FBE.dot
{
    using System.Diagnostics;

    /// <summary>
    /// dot final model Command
    /// Fast Binary Encoding dot final model Command
    /// </summary>

    public class CommandModel : Model
    {
        /// <summary>
        /// Root pointer at offset 4, preceded by a 4-byte full-size prefix.
        /// </summary>
        public readonly FieldModelCommand model;  ///< Command field model
        /// <summary>
        /// Must equal FieldModelCommand.FBETypeConst, the value written into and checked against
        /// the struct header.
        /// </summary>
        public const long FBETypeConst = 4;     ///< FBE type constant

        public CommandModel() : base() { model = new FieldModelCommand(Buffer, 4); }

        public CommandModel(Buffer buffer) : base(buffer) { model = new FieldModelCommand(Buffer, 4); }

        /// <summary>
        /// Get the Command model size
        /// </summary>
        public long FBESize { get { return model.FBESize + model.FBEExtra; } }

        /// <summary>
        /// Get the Command model type
        /// </summary>
        public long FBEType { get { return FBETypeConst; } }

        /// <summary>
        /// Check if the Command value is valid
        /// </summary>
        public bool Verify()
        {
            if ((Buffer.Offset + model.FBEOffset - 4) > Buffer.Size)
                return false;

            long fbeFullSize = ReadUInt32(model.FBEOffset - 4);
            if (fbeFullSize < model.FBESize)
                return false;

            return model.Verify();
        }

        /// <summary>
        /// Create a new Command model (begin phase)
        /// </summary>
        public long CreateBegin()
        {
            // Reserves the 4-byte size prefix plus the 4-byte pointer, 8 bytes in all. The body
            // follows from model.Set.
            return Buffer.Allocate(4 + model.FBESize);
        }

        /// <summary>
        /// Finally create a new Command model (end phase)
        /// </summary>
        public long CreateEnd(long fbeBegin)
        {
            long fbeEnd = Buffer.Size;
            // The full size is everything from fbeBegin to the current buffer end. Values above
            // uint.MaxValue wrap in the cast.
            uint fbeFullSize = (uint)(fbeEnd - fbeBegin);

            Write(model.FBEOffset - 4, fbeFullSize);

            return fbeFullSize;
        }

        /// <summary>
        /// Serialize the Command value
        /// </summary>
        public long Serialize(global::dot.Command value)
        {
            long fbeBegin = CreateBegin();

            model.Set(value);

            return CreateEnd(fbeBegin);
        }

        /// <summary>
        /// Deserialize the Command value
        /// </summary>
        public long Deserialize(out global::dot.Command value)
        {
            // A short buffer yields Command.Default and 0 rather than an exception.
            if ((Buffer.Offset + model.FBEOffset - 4) > Buffer.Size)
            {
                value = global::dot.Command.Default;
                return 0;
            }

            long fbeFullSize = ReadUInt32(model.FBEOffset - 4);
            // The assert fires only in debug builds; the check below still returns 0 in release.
            Debug.Assert((fbeFullSize >= model.FBESize), "Model is broken!");
            if (fbeFullSize < model.FBESize)
            {
                value = global::dot.Command.Default;
                return 0;
            }

            model.Get(out value);

            return fbeFullSize;
        }

        /// <summary>
        /// Move to the next Command model
        /// </summary>
        public void Next(long prev)
        {
            model.FBEShift(prev);
        }
    }
}
