/*
 * Reads, writes and checks a dot.LoginRequestMessage stored as a 4-byte pointer at this field's
 * offset, which leads to a struct body allocated elsewhere in the buffer. The body starts with an
 * 8-byte header (uint32 size, then uint32 type 11000), followed by the parent's fields, then
 * userId, then token. Child field models are built with offsets relative to the body start, so
 * every method that reaches them first shifts the shared buffer by the stored pointer and unshifts
 * it afterwards. Writing runs SetBegin, SetFields, SetEnd; reading runs GetBegin, GetFields,
 * GetEnd, and GetBegin returns 0 when nothing can be read.
 */
using System;

namespace FBE.dot
{
    /// <summary>
    /// Fast Binary Encoding dot.LoginRequestMessage field model
    /// </summary>
    public class FieldModelLoginRequestMessage : FieldModelValueType<global::dot.LoginRequestMessage>
    {
        /// <summary>
        /// The parent's fields sit at offset 8, right after this struct's own header;
        /// parent.FBEBody counts a header of its own, which is why placements after it subtract 4 +
        /// 4.
        /// </summary>
        public readonly FieldModelMessage parent;
        public readonly FieldModelValueType<int> userId;
        public readonly FieldModelReferenceType<string> token;

        public FieldModelLoginRequestMessage(Buffer buffer, long offset) : base(buffer, offset)
        {
            parent = new FieldModelMessage(buffer, 8);
            // userId starts where the parent's fields end: 8 + parent.FBEBody - 4 - 4, which is
            // parent.FBEBody; for example, a parent body of 20 bytes puts userId at offset 20.
            userId = FieldModelValueType<int>.CreateFieldModel(BaseTypes.INT32, buffer, parent.FBEOffset + parent.FBEBody - 4 - 4);
            // token directly follows userId, so changing field order or sizes here moves every
            // later offset and data already written no longer lines up.
            token = FieldModelReferenceType<string>.CreateFieldModel(BaseTypes.STRING, buffer, userId.FBEOffset + userId.FBESize);
        }

        /// <summary>
        /// Field size
        /// </summary>
        public override long FBESize
        { get { return 4; } } // UINT32 Size

        /// <summary>
        /// Field body size
        /// </summary>
        public long FBEBody
        {
            get
            {
                // The 8-byte header, plus the parent's fields without their header, plus the
                // inline sizes of userId and token; SetBegin allocates exactly this many bytes.
                return 8 + parent.FBEBody - 4 - 4 + userId.FBESize + token.FBESize;
            }
        }

        /// <summary>
        /// Field extra size
        /// </summary>
        public override long FBEExtra
        {
            get
            {
                if ((_buffer.Offset + FBEOffset + FBESize) > _buffer.Size)
                    return 0;

                // A zero pointer, or a header that would run past the buffer, means there is no
                // body to measure, so no extra size is reported.
                uint fbeStructOffset = ReadUInt32(FBEOffset);
                if ((fbeStructOffset == 0) || ((_buffer.Offset + fbeStructOffset + 4) > _buffer.Size))
                    return 0;

                // Children resolve their offsets relative to the body, so the buffer is shifted
                // while they are asked and restored before returning.
                _buffer.Shift(fbeStructOffset);
                long fbeResult = FBEBody + parent.FBEExtra + userId.FBEExtra + token.FBEExtra;
                _buffer.Unshift(fbeStructOffset);
                return fbeResult;
            }
        }

        /// <summary>
        /// Field type
        /// </summary>
        public long FBEType { get { return FBETypeConst; } }

        /// <summary>
        /// Field type const
        /// </summary>
        public const long FBETypeConst = 11000;

        public override FieldModelValueType<global::dot.LoginRequestMessage> Clone()
        {
            return new FieldModelLoginRequestMessage(_buffer, _offset);
        }

        /// <summary>
        /// Check if the struct value is valid
        /// </summary>
        public override bool Verify()
        {
            return Verify(true);
        }

        /// <summary>
        /// Check if the struct value is valid
        /// </summary>
        /// <param name="fbeVerifyType">Flag to verify FBE type (default: true)</param>
        public bool Verify(bool fbeVerifyType)
        {
            // A pointer slot lying past the end of the buffer is treated as valid rather than as
            // an error.
            if ((_buffer.Offset + FBEOffset + FBESize) > _buffer.Size)
                return true;

            uint fbeStructOffset = ReadUInt32(FBEOffset);
            if ((fbeStructOffset == 0) || ((_buffer.Offset + fbeStructOffset + 4 + 4) > _buffer.Size))
                return false;

            uint fbeStructSize = ReadUInt32(fbeStructOffset);
            // A size below 8 cannot even hold the header, so the struct is rejected.
            if (fbeStructSize < 8)
                return false;
            uint fbeStructType = ReadUInt32(fbeStructOffset + 4);
            // Passing false skips the type comparison, so the body is then judged only by its
            // fields.
            if (fbeVerifyType && (fbeStructType != FBEType))
                return false;

            _buffer.Shift(fbeStructOffset);
            bool fbeResult = VerifyFields(fbeStructSize);
            _buffer.Unshift(fbeStructOffset);
            return fbeResult;
        }

        /// <summary>
        /// Check if the struct value is valid
        /// </summary>
        /// <param name="fbeStructSize">FBE struct size</param>
        public bool VerifyFields(long fbeStructSize)
        {

            // Each field is checked only if it fits inside the stored struct size; the first field
            // that would end past fbeStructSize stops the walk with success, so a stored struct
            // shorter than this model's body still passes when the fields it does hold are valid.
            long fbeCurrentSize = 8;

            if ((fbeCurrentSize + parent.FBEBody - 4 - 4) > fbeStructSize)
                return true;
            if (!parent.VerifyFields(fbeStructSize))
                return false;
            fbeCurrentSize += parent.FBEBody - 4 - 4;

            if ((fbeCurrentSize + userId.FBESize) > fbeStructSize)
                return true;
            if (!userId.Verify())
                return false;
            fbeCurrentSize += userId.FBESize;

            if ((fbeCurrentSize + token.FBESize) > fbeStructSize)
                return true;
            if (!token.Verify())
                return false;
            fbeCurrentSize += token.FBESize;

            return true;
        }

        /// <summary>
        /// Get the struct value begin
        /// </summary>
        public long GetBegin()
        {
            if ((_buffer.Offset + FBEOffset + FBESize) > _buffer.Size)
                return 0;

            uint fbeStructOffset = ReadUInt32(FBEOffset);
            // Debug.Assert fires only in debug builds; the following if gives the same failure
            // result, 0, in every build.
            System.Diagnostics.Debug.Assert(((fbeStructOffset > 0) && ((_buffer.Offset + fbeStructOffset + 4 + 4) <= _buffer.Size)), "Model is broken!");
            if ((fbeStructOffset == 0) || ((_buffer.Offset + fbeStructOffset + 4 + 4) > _buffer.Size))
                return 0;

            uint fbeStructSize = ReadUInt32(fbeStructOffset);
            System.Diagnostics.Debug.Assert((fbeStructSize >= 8), "Model is broken!");
            if (fbeStructSize < 8)
                return 0;

            // On success the buffer stays shifted to the body; the returned offset, never 0 since
            // zero was rejected above, must be handed to GetEnd to undo the shift.
            _buffer.Shift(fbeStructOffset);
            return fbeStructOffset;
        }

        /// <summary>
        /// Get the struct value end
        /// </summary>
        public void GetEnd(long fbeBegin)
        {
            _buffer.Unshift(fbeBegin);
        }

        /// <summary>
        /// Get the struct value (begin phase)
        /// </summary>
        public override void Get(out global::dot.LoginRequestMessage fbeValue)
        {
            Get(out fbeValue, global::dot.LoginRequestMessage.Default);
        }

        /// <summary>
        /// Get the struct value (begin phase)
        /// </summary>
        /// <param name="fbeValue">Reference to deserialized value</param>
        /// <param name="defaults">Default value</param>
        public override void Get(out global::dot.LoginRequestMessage fbeValue, global::dot.LoginRequestMessage defaults)
        {
            long fbeBegin = GetBegin();
            if (fbeBegin == 0)
            {
                fbeValue = defaults;
                return;
            }

            // After GetBegin's shift, offset 0 is the body's header, so this reads the stored
            // struct size.
            uint fbeStructSize = ReadUInt32(0);
            GetFields(out fbeValue, fbeStructSize);
            GetEnd(fbeBegin);
        }

        /// <summary>
        /// Get the struct value (fields)
        /// </summary>
        /// <param name="fbeValue">Reference to deserialized value</param>
        /// <param name="fbeStructSize">FBE struct size</param>
        public void GetFields(out global::dot.LoginRequestMessage fbeValue, long fbeStructSize)
        {
            long fbeCurrentSize = 8;
            // Starting from Default means a parent missing from a short stored struct keeps its
            // default; userId and token are set explicitly to 0 and the empty string when they do
            // not fit.
            fbeValue = global::dot.LoginRequestMessage.Default;

            if ((fbeCurrentSize + parent.FBEBody - 4 - 4) <= fbeStructSize)
                parent.GetFields(out fbeValue.parent, fbeStructSize);
            fbeCurrentSize += parent.FBEBody - 4 - 4;

            if ((fbeCurrentSize + userId.FBESize) <= fbeStructSize)
                userId.Get(out fbeValue.userId);
            else
                fbeValue.userId = 0;
            fbeCurrentSize += userId.FBESize;

            if ((fbeCurrentSize + token.FBESize) <= fbeStructSize)
                token.Get(out fbeValue.token);
            else
                fbeValue.token = "";
            fbeCurrentSize += token.FBESize;
        }

        /// <summary>
        /// Set the struct value begin
        /// </summary>
        public long SetBegin()
        {
            System.Diagnostics.Debug.Assert(((_buffer.Offset + FBEOffset + FBESize) <= _buffer.Size), "Model is broken!");
            if ((_buffer.Offset + FBEOffset + FBESize) > _buffer.Size)
                return 0;

            uint fbeStructSize = (uint)FBEBody;
            // Allocate returns an absolute position; subtracting the buffer's current offset turns
            // it into the relative offset that is stored as the pointer.
            uint fbeStructOffset = (uint)(_buffer.Allocate(fbeStructSize) - _buffer.Offset);
            System.Diagnostics.Debug.Assert(((fbeStructOffset > 0) && ((_buffer.Offset + fbeStructOffset + fbeStructSize) <= _buffer.Size)), "Model is broken!");
            if ((fbeStructOffset == 0) || ((_buffer.Offset + fbeStructOffset + fbeStructSize) > _buffer.Size))
                return 0;

            // Write the struct header
            Write(FBEOffset, fbeStructOffset);
            // The new body's header, its size and then its type, which Verify and GetBegin read
            // back later.
            Write(fbeStructOffset, fbeStructSize);
            Write(fbeStructOffset + 4, (uint)FBEType);

            _buffer.Shift(fbeStructOffset);
            return fbeStructOffset;
        }

        /// <summary>
        /// Set the struct value end
        /// </summary>
        public void SetEnd(long fbeBegin)
        {
            _buffer.Unshift(fbeBegin);
        }

        /// <summary>
        /// Set the struct value (begin phase)
        /// </summary>
        /// <param name="fbeValue">Struct value</param>
        public override void Set(global::dot.LoginRequestMessage fbeValue)
        {
            long fbeBegin = SetBegin();
            // If no body could be allocated, nothing is written and the pointer slot keeps
            // whatever it held.
            if (fbeBegin == 0)
                return;

            SetFields(fbeValue);
            SetEnd(fbeBegin);
        }

        /// <summary>
        /// Set the struct value (fields)
        /// </summary>
        /// <param name="fbeValue">Struct value</param>
        public void SetFields(global::dot.LoginRequestMessage fbeValue)
        {
            // These run while Set holds the buffer shifted to the new body, so each child writes
            // into its own slot there.
            parent.SetFields(fbeValue.parent);
            userId.Set(fbeValue.userId);
            token.Set(fbeValue.token);
        }
    }
}
