namespace FBE.dot
{
    using System.Diagnostics;
    using System.Text;

    /// <summary>
    /// dot field model MessageComponent
    /// Fast Binary Encoding dot field model MessageComponent
    /// </summary>

    public class FieldModelMessageComponent : FieldModelValueType<global::dot.MessageComponent>
    {
        /// <summary>
        /// Written into the header's type word by SetBegin and required to match by Verify(true).
        /// </summary>
        public const long FBETypeConst = 6;             ///< FBE type constant

        /// <summary>
        /// No child models are created because this struct has no fields.
        /// </summary>
        public FieldModelMessageComponent(Buffer buffer, long offset) : base(buffer, offset)
        {
        }

        /// <summary>
        /// Get the MessageComponent model size
        /// </summary>
        public override long FBESize { get { return 4; } }

        /// <summary>
        /// Get the MessageComponent model body size
        /// </summary>
        public long FBEBody { get { return 8; } }

        /// <summary>
        /// Get the MessageComponent model extra size
        /// </summary>
        public override long FBEExtra
        { 
            get
            {
                if ((_buffer.Offset + FBEOffset + FBESize) > _buffer.Size)
                    return 0;

                uint fbeStructOffset = ReadUInt32(FBEOffset);
                // A zero or out-of-range pointer adds no extra size.
                if ((fbeStructOffset == 0) || ((_buffer.Offset + fbeStructOffset + 4) > _buffer.Size))
                    return 0;

                _buffer.Shift(fbeStructOffset);
                // With no fields, the extra size is just the 8-byte header body.
                long fbeResult = FBEBody;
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
        public override FieldModelValueType<global::dot.MessageComponent> Clone() { return new FieldModelMessageComponent(_buffer, _offset); }

        public override bool Verify() { return Verify(true); }
        /// <summary>
        /// Check if the MessageComponent value is valid
        /// </summary>
        public bool Verify(bool fbeVerifyType)
        {
            // A pointer slot past the buffer end is treated as an absent value and accepted.
            if ((_buffer.Offset + FBEOffset + FBESize) > _buffer.Size)
                return true;

            uint fbeStructOffset = ReadUInt32(FBEOffset);
            // A zero pointer means no value was written, and the size and type header must fit in
            // the buffer.
            if ((fbeStructOffset == 0) || ((_buffer.Offset + fbeStructOffset + 4 + 4) > _buffer.Size))
                return false;

            uint fbeStructSize = ReadUInt32(fbeStructOffset);
            // The stored size must at least cover the 8-byte header.
            if (fbeStructSize < 8)
                return false;

            uint fbeStructType = ReadUInt32(fbeStructOffset + 4);
            // The type is compared only when fbeVerifyType is true.
            if (fbeVerifyType && (fbeStructType != FBEType))
                return false;

            _buffer.Shift(fbeStructOffset);
            bool fbeResult = VerifyFields(fbeStructSize);
            _buffer.Unshift(fbeStructOffset);
            return fbeResult;
        }

        /// <summary>
        /// Check if the MessageComponent fields are valid
        /// </summary>
        public bool VerifyFields(long fbeStructSize)
        {
            // There are no fields to check, so a body with a valid header always passes.
            return true;
        }

        /// <summary>
        /// Get the MessageComponent begin offset
        /// </summary>
        public long GetBegin()
        {
            if ((_buffer.Offset + FBEOffset + FBESize) > _buffer.Size)
                return 0;

            uint fbeStructOffset = ReadUInt32(FBEOffset);
            // Debug-only assertion. The release path returns 0 instead.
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
        /// Get the MessageComponent end offset
        /// </summary>
        public void GetEnd(long fbeBegin)
        {
            _buffer.Unshift(fbeBegin);
        }

        /// <summary>
        /// Get the MessageComponent value (begin phase)
        /// </summary>
        public override void Get(out global::dot.MessageComponent fbeValue) { Get(out fbeValue, global::dot.MessageComponent.Default); }
        public override void Get(out global::dot.MessageComponent fbeValue, global::dot.MessageComponent defaults)
        {
            long fbeBegin = GetBegin();
            if (fbeBegin == 0)
            {
                fbeValue = defaults;
                return;
            }

            // After the shift, offset 0 is the header's size word.
            uint fbeStructSize = ReadUInt32(0);
            GetFields(out fbeValue, fbeStructSize);
            GetEnd(fbeBegin);
        }

        /// <summary>
        /// Get the MessageComponent fields values (fields phase)
        /// </summary>
        public void GetFields(out global::dot.MessageComponent fbeValue, long fbeStructSize)
        {
        }

        /// <summary>
        /// Set the MessageComponent begin offset
        /// </summary>
        public long SetBegin()
        {
            Debug.Assert((_buffer.Offset + FBEOffset + FBESize <= _buffer.Size), "Model is broken!");
            if ((_buffer.Offset + FBEOffset + FBESize) > _buffer.Size)
                return 0;

            uint fbeStructSize = (uint)FBEBody;
            // Converts the absolute allocation position into a pointer relative to the current
            // buffer offset.
            uint fbeStructOffset = (uint)(_buffer.Allocate(fbeStructSize) - _buffer.Offset);
            Debug.Assert((fbeStructOffset > 0) && !((_buffer.Offset + fbeStructOffset + fbeStructSize) > _buffer.Size), "Model is broken!");
            if ((fbeStructOffset == 0) || ((_buffer.Offset + fbeStructOffset + fbeStructSize) > _buffer.Size))
                return 0;

            // Pointer, size and type are written in the order the read path expects them.
            Write(FBEOffset, fbeStructOffset);
            Write(fbeStructOffset, fbeStructSize);
            Write(fbeStructOffset + 4, (uint)FBEType);
            // Shifted so any field writes would be body-relative; SetEnd restores the base.
            _buffer.Shift(fbeStructOffset);
            return fbeStructOffset;
        }

        /// <summary>
        /// Set the MessageComponent end offset
        /// </summary>
        public void SetEnd(long fbeBegin)
        {
            _buffer.Unshift(fbeBegin);
        }

        /// <summary>
        /// Set the MessageComponent value (begin phase)
        /// </summary>
        public override void Set(global::dot.MessageComponent fbeValue)
        {
            // When allocation fails, the value is silently not stored.
            long fbeBegin = SetBegin();
            if (fbeBegin == 0)
                return;

            SetFields(fbeValue);
            SetEnd(fbeBegin);
        }

        /// <summary>
        /// Set the MessageComponent fields values (fields phase)
        /// </summary>
        public void SetFields(global::dot.MessageComponent fbeValue)
        {
        }
    }
}
