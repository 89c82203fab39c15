/*
 * Writes, reads and checks a struct stored out of line: a 4-byte slot at this model's offset holds
 * a pointer to a body that starts with a 4-byte size and a 4-byte type, then the parent struct's
 * fields inlined, then an int field. Set runs SetBegin, which allocates the body, writes pointer
 * and header and shifts the buffer into the body, then SetFields and SetEnd. Get and Verify mirror
 * this with GetBegin and GetEnd or Shift and Unshift. Every Shift must be undone with the same
 * offset, because child models read relative to the shared buffer offset.
 */
namespace FBE.dot
{
    using System.Diagnostics;
    using System.Text;

    /// <summary>
    /// dot field model CastSpellCommandMessage
    /// Fast Binary Encoding dot field model CastSpellCommandMessage
    /// </summary>

    public class FieldModelCastSpellCommandMessage : FieldModelValueType<global::dot.CastSpellCommandMessage>
    {
        /// <summary>
        /// Built at offset 8, right after this body's size and type header, so the parent's fields
        /// live inside this body and get no pointer of their own.
        /// </summary>
        public readonly FieldModelCommandMessage parent;  ///< Parent structure field model
        public readonly FieldModelValueType<int> dataId;  ///< int value field model
        public const long FBETypeConst = 3;             ///< FBE type constant

        /// <summary>
        /// dataId goes right after the parent's fields. parent.FBEBody counts the parent's own
        /// 8-byte header, so 8 is taken off. For example, with the parent at 8 and a parent body of
        /// 16, dataId sits at 16.
        /// </summary>
        public FieldModelCastSpellCommandMessage(Buffer buffer, long offset) : base(buffer, offset)
        {
            // Create parent struct field model
            parent = new FieldModelCommandMessage(buffer, 8);
            // Create int value field model
            dataId = FieldModelValueType<int>.CreateFieldModel(BaseTypes.INT32, buffer, parent.FBEOffset + parent.FBEBody - 4 - 4);
        }

        /// <summary>
        /// Get the CastSpellCommandMessage model size
        /// </summary>
        public override long FBESize { get { return 4; } }

        /// <summary>
        /// Get the CastSpellCommandMessage model body size
        /// </summary>
        public long FBEBody { get { return 8 + parent.FBEBody - 4 - 4 + dataId.FBESize; } }

        /// <summary>
        /// Get the CastSpellCommandMessage model extra size
        /// </summary>
        public override long FBEExtra
        { 
            get
            {
                // A pointer slot past the buffer end, or a zero or out-of-range pointer, adds no
                // extra size.
                if ((_buffer.Offset + FBEOffset + FBESize) > _buffer.Size)
                    return 0;

                uint fbeStructOffset = ReadUInt32(FBEOffset);
                if ((fbeStructOffset == 0) || ((_buffer.Offset + fbeStructOffset + 4) > _buffer.Size))
                    return 0;

                // The extra size is this whole body plus whatever the child models add beyond it.
                // The children are measured while the buffer is shifted to the body.
                _buffer.Shift(fbeStructOffset);
                long fbeResult = FBEBody + parent.FBEExtra + dataId.FBEExtra;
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
        public override FieldModelValueType<global::dot.CastSpellCommandMessage> Clone() { return new FieldModelCastSpellCommandMessage(_buffer, _offset); }

        /// <summary>
        /// By default the stored type must also equal 3.
        /// </summary>
        public override bool Verify() { return Verify(true); }
        /// <summary>
        /// Check if the CastSpellCommandMessage value is valid
        /// </summary>
        public bool Verify(bool fbeVerifyType)
        {
            // A pointer slot that lies past the buffer end is reported as valid and not checked
            // further.
            if ((_buffer.Offset + FBEOffset + FBESize) > _buffer.Size)
                return true;

            uint fbeStructOffset = ReadUInt32(FBEOffset);
            // The pointed-to place must have room for both the 4-byte size and the 4-byte type.
            if ((fbeStructOffset == 0) || ((_buffer.Offset + fbeStructOffset + 4 + 4) > _buffer.Size))
                return false;

            uint fbeStructSize = ReadUInt32(fbeStructOffset);
            // A size below 8 cannot even hold the header.
            if (fbeStructSize < 8)
                return false;

            uint fbeStructType = ReadUInt32(fbeStructOffset + 4);
            if (fbeVerifyType && (fbeStructType != FBEType))
                return false;

            // Fields are checked relative to the body, so the shift is undone before the result is
            // returned.
            _buffer.Shift(fbeStructOffset);
            bool fbeResult = VerifyFields(fbeStructSize);
            _buffer.Unshift(fbeStructOffset);
            return fbeResult;
        }

        /// <summary>
        /// Check if the CastSpellCommandMessage fields are valid
        /// </summary>
        public bool VerifyFields(long fbeStructSize)
        {
            long fbeCurrentSize = 8;

            // Each field is checked only if it fits within the stored size. A shorter stored
            // struct passes with its trailing fields unchecked.
            if ((fbeCurrentSize + parent.FBEBody - 4 - 4) > fbeStructSize)
                return true;
            if (!parent.VerifyFields(fbeStructSize))
                return false;
            fbeCurrentSize += parent.FBEBody - 4 - 4;

            if ((fbeCurrentSize + dataId.FBESize) > fbeStructSize)
                return true;
            if (!dataId.Verify())
                return false;

            return true;
        }

        /// <summary>
        /// Get the CastSpellCommandMessage begin offset
        /// </summary>
        public long GetBegin()
        {
            // Every failure returns 0. Callers treat 0 as failure, and SetBegin never writes a
            // zero pointer.
            if ((_buffer.Offset + FBEOffset + FBESize) > _buffer.Size)
                return 0;

            uint fbeStructOffset = ReadUInt32(FBEOffset);
            Debug.Assert((fbeStructOffset > 0) && !((_buffer.Offset + fbeStructOffset + 4 + 4) > _buffer.Size), "Model is broken!");
            if ((fbeStructOffset == 0) || ((_buffer.Offset + fbeStructOffset + 4 + 4) > _buffer.Size))
                return 0;

            uint fbeStructSize = ReadUInt32(fbeStructOffset);
            Debug.Assert((fbeStructSize >= 8), "Model is broken!");
            if (fbeStructSize < 8)
                return 0;

            // On success the buffer is left shifted, and the caller must pass the returned offset
            // to GetEnd.
            _buffer.Shift(fbeStructOffset);
            return fbeStructOffset;
        }

        /// <summary>
        /// Get the CastSpellCommandMessage end offset
        /// </summary>
        public void GetEnd(long fbeBegin)
        {
            _buffer.Unshift(fbeBegin);
        }

        /// <summary>
        /// Get the CastSpellCommandMessage value (begin phase)
        /// </summary>
        public override void Get(out global::dot.CastSpellCommandMessage fbeValue) { Get(out fbeValue, global::dot.CastSpellCommandMessage.Default); }
        /// <summary>
        /// Whenever GetBegin returns 0, this falls back to defaults without touching the buffer.
        /// </summary>
        public override void Get(out global::dot.CastSpellCommandMessage fbeValue, global::dot.CastSpellCommandMessage defaults)
        {
            long fbeBegin = GetBegin();
            if (fbeBegin == 0)
            {
                fbeValue = defaults;
                return;
            }

            // The buffer is shifted, so offset 0 is now the body start and this reads the stored
            // size.
            uint fbeStructSize = ReadUInt32(0);
            GetFields(out fbeValue, fbeStructSize);
            GetEnd(fbeBegin);
        }

        /// <summary>
        /// Get the CastSpellCommandMessage fields values (fields phase)
        /// </summary>
        public void GetFields(out global::dot.CastSpellCommandMessage fbeValue, long fbeStructSize)
        {
            long fbeCurrentSize = 8;

            // Starting from Default means any field skipped below keeps its default. dataId is set
            // to 0 explicitly when it does not fit.
            fbeValue = global::dot.CastSpellCommandMessage.Default;

            if ((fbeCurrentSize + parent.FBEBody - 4 - 4) <= fbeStructSize)
                parent.GetFields(out fbeValue.parent, fbeStructSize);
            fbeCurrentSize += parent.FBEBody - 4 - 4;

            if ((fbeCurrentSize + dataId.FBESize) <= fbeStructSize)
                dataId.Get(out fbeValue.dataId);
            else
                fbeValue.dataId = 0;
        }

        /// <summary>
        /// Set the CastSpellCommandMessage begin offset
        /// </summary>
        public long SetBegin()
        {
            Debug.Assert((_buffer.Offset + FBEOffset + FBESize <= _buffer.Size), "Model is broken!");
            if ((_buffer.Offset + FBEOffset + FBESize) > _buffer.Size)
                return 0;

            // The body size comes from this model's layout, not from the value being written.
            uint fbeStructSize = (uint)FBEBody;
            // Allocate returns an absolute position. Subtracting the current buffer offset makes
            // the stored pointer relative, which matches how ReadUInt32(FBEOffset) is resolved on
            // read.
            uint fbeStructOffset = (uint)(_buffer.Allocate(fbeStructSize) - _buffer.Offset);
            Debug.Assert((fbeStructOffset > 0) && !((_buffer.Offset + fbeStructOffset + fbeStructSize) > _buffer.Size), "Model is broken!");
            if ((fbeStructOffset == 0) || ((_buffer.Offset + fbeStructOffset + fbeStructSize) > _buffer.Size))
                return 0;

            // Writes the pointer, then the size, then type 3, and then shifts so that SetFields
            // writes into the body.
            Write(FBEOffset, fbeStructOffset);
            Write(fbeStructOffset, fbeStructSize);
            Write(fbeStructOffset + 4, (uint)FBEType);
            _buffer.Shift(fbeStructOffset);
            return fbeStructOffset;
        }

        /// <summary>
        /// Set the CastSpellCommandMessage end offset
        /// </summary>
        public void SetEnd(long fbeBegin)
        {
            _buffer.Unshift(fbeBegin);
        }

        /// <summary>
        /// Set the CastSpellCommandMessage value (begin phase)
        /// </summary>
        public override void Set(global::dot.CastSpellCommandMessage fbeValue)
        {
            // When SetBegin returns 0, nothing has been written and no shift has happened.
            long fbeBegin = SetBegin();
            if (fbeBegin == 0)
                return;

            SetFields(fbeValue);
            SetEnd(fbeBegin);
        }

        /// <summary>
        /// Set the CastSpellCommandMessage fields values (fields phase)
        /// </summary>
        public void SetFields(global::dot.CastSpellCommandMessage fbeValue)
        {
            // The parent's fields are written in place inside this body, so only SetFields, not
            // Set, is called on the parent.
            parent.SetFields(fbeValue.parent);

            dataId.Set(fbeValue.dataId);
        }
    }
}
