/*
 * Reads, writes and checks an UpgradeBuildingCommandMessage held behind a 4-byte pointer to a
 * struct laid out as a uint32 size, a uint32 type, the parent CommandMessage fields, then the int
 * Id. Nested parent and Id offsets are relative to the struct start, so every access to them runs
 * between a Shift of the shared buffer by the struct offset and a matching Unshift. Get and Set
 * split into a begin phase (locate or allocate the struct, then shift), a fields phase and an end
 * phase (unshift). Callers using the phases directly must pair them. Fields past the struct's
 * recorded size count as absent and read as defaults.
 */
namespace FBE.dot
{
    using System.Diagnostics;
    using System.Text;

    /// <summary>
    /// dot field model UpgradeBuildingCommandMessage
    /// Fast Binary Encoding dot field model UpgradeBuildingCommandMessage
    /// </summary>

    public class FieldModelUpgradeBuildingCommandMessage : FieldModelValueType<global::dot.UpgradeBuildingCommandMessage>
    {
        /// <summary>
        /// Placed at offset 8, just past the size and type words, relative to the struct start
        /// rather than to this field.
        /// </summary>
        public readonly FieldModelCommandMessage parent;  ///< Parent structure field model
        /// <summary>
        /// Sits after the parent's fields, at offset 8 plus the parent body less 8; with a parent
        /// body of 8 the Id lands at offset 8, and FBEBody becomes 8 + 0 + 4 = 12.
        /// </summary>
        public readonly FieldModelValueType<int> Id;  ///< int value field model
        /// <summary>
        /// Written into the struct header by SetBegin and compared against the stored type by
        /// Verify.
        /// </summary>
        public const long FBETypeConst = 2;             ///< FBE type constant

        public FieldModelUpgradeBuildingCommandMessage(Buffer buffer, long offset) : base(buffer, offset)
        {
            // Create parent struct field model
            parent = new FieldModelCommandMessage(buffer, 8);
            // Create int value field model
            Id = FieldModelValueType<int>.CreateFieldModel(BaseTypes.INT32, buffer, parent.FBEOffset + parent.FBEBody - 4 - 4);
        }

        /// <summary>
        /// Get the UpgradeBuildingCommandMessage model size
        /// </summary>
        public override long FBESize { get { return 4; } }

        /// <summary>
        /// Get the UpgradeBuildingCommandMessage model body size
        /// </summary>
        public long FBEBody { get { return 8 + parent.FBEBody - 4 - 4 + Id.FBESize; } }

        /// <summary>
        /// Get the UpgradeBuildingCommandMessage model extra size
        /// </summary>
        public override long FBEExtra
        { 
            get
            {
                // A pointer slot past the end of the data means nothing was written here, so there
                // are no extra bytes.
                if ((_buffer.Offset + FBEOffset + FBESize) > _buffer.Size)
                    return 0;

                // The pointer is relative to the buffer's current offset.
                uint fbeStructOffset = ReadUInt32(FBEOffset);
                if ((fbeStructOffset == 0) || ((_buffer.Offset + fbeStructOffset + 4) > _buffer.Size))
                    return 0;

                // The nested models use struct-relative offsets, so the buffer must be shifted
                // before asking for their extras; the Id is an int field, whose extra is 0.
                _buffer.Shift(fbeStructOffset);
                long fbeResult = FBEBody + parent.FBEExtra + Id.FBEExtra;
                // Unshifting before returning restores the offset that every other model on this
                // buffer relies on.
                _buffer.Unshift(fbeStructOffset);
                return fbeResult;
            }
        }

        /// <summary>
        /// FBE type
        /// </summary>
        public long FBEType { get { return FBETypeConst; } }

        /// <summary>
        /// Create a new model (base class override)
        /// </summary>
        public override FieldModelValueType<global::dot.UpgradeBuildingCommandMessage> Clone() { return new FieldModelUpgradeBuildingCommandMessage(_buffer, _offset); }

        /// <summary>
        /// Checks the stored type by default.
        /// </summary>
        public override bool Verify() { return Verify(true); }
        /// <summary>
        /// Check if the UpgradeBuildingCommandMessage value is valid
        /// </summary>
        public bool Verify(bool fbeVerifyType)
        {
            // A slot out of range counts as valid, as it does for a string field past the end.
            if ((_buffer.Offset + FBEOffset + FBESize) > _buffer.Size)
                return true;

            uint fbeStructOffset = ReadUInt32(FBEOffset);
            // Unlike a string field, a zero pointer is invalid here, and the full 8-byte header
            // must fit in the data.
            if ((fbeStructOffset == 0) || ((_buffer.Offset + fbeStructOffset + 4 + 4) > _buffer.Size))
                return false;

            uint fbeStructSize = ReadUInt32(fbeStructOffset);
            // A size below 8 cannot even hold the header.
            if (fbeStructSize < 8)
                return false;

            uint fbeStructType = ReadUInt32(fbeStructOffset + 4);
            // Passing false skips only the type comparison; the size and field checks still run.
            if (fbeVerifyType && (fbeStructType != FBEType))
                return false;

            // Same shift and unshift pairing as FBEExtra, so VerifyFields sees struct-relative
            // offsets.
            _buffer.Shift(fbeStructOffset);
            bool fbeResult = VerifyFields(fbeStructSize);
            _buffer.Unshift(fbeStructOffset);
            return fbeResult;
        }

        /// <summary>
        /// Check if the UpgradeBuildingCommandMessage fields are valid
        /// </summary>
        public bool VerifyFields(long fbeStructSize)
        {
            // Field checks begin after the 8 header bytes.
            long fbeCurrentSize = 8;

            // If the recorded size ends before the parent's fields, the struct is taken as written
            // without them, and it passes.
            if ((fbeCurrentSize + parent.FBEBody - 4 - 4) > fbeStructSize)
                return true;
            if (!parent.VerifyFields(fbeStructSize))
                return false;
            fbeCurrentSize += parent.FBEBody - 4 - 4;

            // The same rule applies to the Id: a struct that ends before it still passes.
            if ((fbeCurrentSize + Id.FBESize) > fbeStructSize)
                return true;
            if (!Id.Verify())
                return false;

            return true;
        }

        /// <summary>
        /// Get the UpgradeBuildingCommandMessage begin offset
        /// </summary>
        public long GetBegin()
        {
            // Returning 0 tells Get to fall back to defaults without any shift having happened.
            if ((_buffer.Offset + FBEOffset + FBESize) > _buffer.Size)
                return 0;

            uint fbeStructOffset = ReadUInt32(FBEOffset);
            // The assert only fires in debug builds; release builds reach the same test below and
            // return 0.
            Debug.Assert((fbeStructOffset > 0) && !((_buffer.Offset + fbeStructOffset + 4 + 4) > _buffer.Size), "Model is broken!");
            if ((fbeStructOffset == 0) || ((_buffer.Offset + fbeStructOffset + 4 + 4) > _buffer.Size))
                return 0;

            uint fbeStructSize = ReadUInt32(fbeStructOffset);
            Debug.Assert((fbeStructSize >= 8), "Model is broken!");
            if (fbeStructSize < 8)
                return 0;

            // On success the buffer is left shifted; the caller must pass the returned offset to
            // GetEnd.
            _buffer.Shift(fbeStructOffset);
            return fbeStructOffset;
        }

        /// <summary>
        /// Get the UpgradeBuildingCommandMessage end offset
        /// </summary>
        public void GetEnd(long fbeBegin)
        {
            _buffer.Unshift(fbeBegin);
        }

        /// <summary>
        /// Get the UpgradeBuildingCommandMessage value (begin phase)
        /// </summary>
        public override void Get(out global::dot.UpgradeBuildingCommandMessage fbeValue) { Get(out fbeValue, global::dot.UpgradeBuildingCommandMessage.Default); }
        public override void Get(out global::dot.UpgradeBuildingCommandMessage fbeValue, global::dot.UpgradeBuildingCommandMessage defaults)
        {
            long fbeBegin = GetBegin();
            // Zero means GetBegin did not shift, so GetEnd must not run.
            if (fbeBegin == 0)
            {
                fbeValue = defaults;
                return;
            }

            // After the shift, offset 0 is the struct's own size word.
            uint fbeStructSize = ReadUInt32(0);
            GetFields(out fbeValue, fbeStructSize);
            GetEnd(fbeBegin);
        }

        /// <summary>
        /// Get the UpgradeBuildingCommandMessage fields values (fields phase)
        /// </summary>
        public void GetFields(out global::dot.UpgradeBuildingCommandMessage fbeValue, long fbeStructSize)
        {
            long fbeCurrentSize = 8;

            // Starting from Default leaves every field that is not read at its default value.
            fbeValue = global::dot.UpgradeBuildingCommandMessage.Default;

            // Fills fbeValue.parent in place, only when the recorded size covers the parent's
            // fields.
            if ((fbeCurrentSize + parent.FBEBody - 4 - 4) <= fbeStructSize)
                parent.GetFields(out fbeValue.parent, fbeStructSize);
            fbeCurrentSize += parent.FBEBody - 4 - 4;

            // An Id lying past the recorded size reads as 0.
            if ((fbeCurrentSize + Id.FBESize) <= fbeStructSize)
                Id.Get(out fbeValue.Id);
            else
                fbeValue.Id = 0;
        }

        /// <summary>
        /// Set the UpgradeBuildingCommandMessage begin offset
        /// </summary>
        public long SetBegin()
        {
            // The pointer slot must already exist in the data, as the message model's CreateBegin
            // provides.
            Debug.Assert((_buffer.Offset + FBEOffset + FBESize <= _buffer.Size), "Model is broken!");
            if ((_buffer.Offset + FBEOffset + FBESize) > _buffer.Size)
                return 0;

            // Covers the whole body including the header, for example 12 with a parent body of 8.
            uint fbeStructSize = (uint)FBEBody;
            // Allocate appends at the end and may replace the byte array; the position is stored
            // relative to the current offset, matching how readers resolve the pointer.
            uint fbeStructOffset = (uint)(_buffer.Allocate(fbeStructSize) - _buffer.Offset);
            Debug.Assert((fbeStructOffset > 0) && !((_buffer.Offset + fbeStructOffset + fbeStructSize) > _buffer.Size), "Model is broken!");
            // In release builds a failure here returns 0, and Set then writes nothing.
            if ((fbeStructOffset == 0) || ((_buffer.Offset + fbeStructOffset + fbeStructSize) > _buffer.Size))
                return 0;

            // The pointer comes first, then the size and type words at the head of the new struct.
            Write(FBEOffset, fbeStructOffset);
            Write(fbeStructOffset, fbeStructSize);
            Write(fbeStructOffset + 4, (uint)FBEType);
            // Once shifted, nested writes and any bytes they allocate (a string field stores
            // Allocate minus Offset) get struct-relative offsets.
            _buffer.Shift(fbeStructOffset);
            return fbeStructOffset;
        }

        /// <summary>
        /// Set the UpgradeBuildingCommandMessage end offset
        /// </summary>
        public void SetEnd(long fbeBegin)
        {
            // Must receive the value SetBegin returned.
            _buffer.Unshift(fbeBegin);
        }

        /// <summary>
        /// Set the UpgradeBuildingCommandMessage value (begin phase)
        /// </summary>
        public override void Set(global::dot.UpgradeBuildingCommandMessage fbeValue)
        {
            long fbeBegin = SetBegin();
            // Zero means SetBegin did not shift, so SetEnd must not run.
            if (fbeBegin == 0)
                return;

            SetFields(fbeValue);
            SetEnd(fbeBegin);
        }

        /// <summary>
        /// Set the UpgradeBuildingCommandMessage fields values (fields phase)
        /// </summary>
        public void SetFields(global::dot.UpgradeBuildingCommandMessage fbeValue)
        {
            // Any bytes the parent allocates are appended after this struct's body.
            parent.SetFields(fbeValue.parent);

            // The int Id is written in place at its fixed slot.
            Id.Set(fbeValue.Id);
        }
    }
}
