using System;

namespace FBE.dot
{
    /// <summary>
    /// Fast Binary Encoding dot.LoginRequestMessage model
    /// </summary>
    public class LoginRequestMessageModel : Model
    {
        /// <summary>
        /// Field model for the message body, placed at offset 4 directly after the 4-byte size
        /// prefix that is read and written at FBEOffset - 4.
        /// </summary>
        public readonly FieldModelLoginRequestMessage model;

        /// <summary>
        /// Model type const
        /// </summary>
        public const long FBETypeConst = 11000;

        public LoginRequestMessageModel()
        {
            model = new FieldModelLoginRequestMessage(Buffer, 4);
        }

        public LoginRequestMessageModel(Buffer buffer) : base(buffer)
        {
            model = new FieldModelLoginRequestMessage(Buffer, 4);
        }

        /// <summary>
        /// Get the model size
        /// </summary>
        public long FBESize { get { return model.FBESize + model.FBEExtra; } }

        /// <summary>
        /// Get the model type
        /// </summary>
        public long FBEType { get { return FBETypeConst; } }

        /// <summary>
        /// Check if the value is valid
        /// </summary>
        public bool Verify()
        {
            // Fails before any read when the size prefix would start past the end of the buffer.
            if (Buffer.Offset + model.FBEOffset - 4 > Buffer.Size)
                return false;

            // The prefix holds the byte count CreateEnd wrote; a count below the fixed body size
            // cannot hold a complete value.
            uint fbeMessageSize = ReadUInt32(model.FBEOffset - 4);
            if (fbeMessageSize < model.FBESize)
                return false;

            return model.Verify();
        }

        /// <summary>
        /// Create a new model (begin phase)
        /// </summary>
        public long CreateBegin()
        {
            // One allocation reserves the 4-byte prefix plus the fixed body; Set may append
            // variable-length data after it.
            return Buffer.Allocate(4 + model.FBESize);
        }

        /// <summary>
        /// Create a new model (end phase)
        /// </summary>
        public long CreateEnd(long fbeBegin)
        {
            long fbeEnd = Buffer.Size;
            // Counts from fbeBegin to the current buffer end, so anything Set appended is
            // included; stored as 32 bits.
            uint fbeMessageSize = (uint)(fbeEnd - fbeBegin);
            Write(model.FBEOffset - 4, fbeMessageSize);
            return fbeMessageSize;
        }

        /// <summary>
        /// Serialize the value
        /// </summary>
        /// <param name="value">Value to serialize</param>
        /// <returns>Serialized data size</returns>
        public long Serialize(global::dot.LoginRequestMessage value)
        {
            long fbeBegin = CreateBegin();
            // Set must run between CreateBegin and CreateEnd, or the stored size leaves out the
            // body.
            model.Set(value);
            return CreateEnd(fbeBegin);
        }

        /// <summary>
        /// Deserialize the value
        /// </summary>
        /// <param name="value">Value to deserialize</param>
        /// <returns>Deserialized data size</returns>
        public long Deserialize(out global::dot.LoginRequestMessage value)
        {
            if (Buffer.Offset + model.FBEOffset - 4 > Buffer.Size)
            {
                value = global::dot.LoginRequestMessage.Default;
                return 0;
            }

            uint messageSize = ReadUInt32(model.FBEOffset - 4);
            System.Diagnostics.Debug.Assert((messageSize >= model.FBESize), "Model is broken!");
            // Debug.Assert does nothing in release builds; this check is what returns Default and
            // 0 there.
            if (messageSize < model.FBESize)
            {
                value = global::dot.LoginRequestMessage.Default;
                return 0;
            }

            model.Get(out value);
            return messageSize;
        }

        /// <summary>
        /// Move to the next struct value
        /// </summary>
        /// <param name="prev">Previous struct value size</param>
        public void Next(long prev)
        {
            // Moves the field model forward by prev bytes so the next value in the same buffer is
            // read with this model.
            model.FBEShift(prev);
        }
    }
}
