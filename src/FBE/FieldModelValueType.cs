using System;

namespace FBE
{
    /// <summary>
    /// Fast Binary Encoding field model of a value type
    /// </summary>
    public abstract class FieldModelValueType<T> : FieldModel where T : struct
    {
        protected FieldModelValueType(Buffer buffer, long offset) : base(buffer, offset) {}

        /// <summary>
        /// Create the field model of the given base type
        /// </summary>
        public static FieldModelValueType<T> CreateFieldModel(BaseTypes type, Buffer buffer, long offset)
        {
            // Only INT32 is supported; any other base type throws NotSupportedException.
            switch (type)
            {
                // The cast goes through object because T is generic. It throws
                // InvalidCastException at runtime unless T is int.
                case BaseTypes.INT32: return (FieldModelValueType<T>)(object)new FieldModelInt32(buffer, offset);
                default: throw new NotSupportedException("Unsupported base type: " + type);
            }
        }

        /// <summary>
        /// Create a new field model
        /// </summary>
        public abstract FieldModelValueType<T> Clone();

        /// <summary>
        /// Get the value
        /// </summary>
        public abstract void Get(out T value);
        /// <summary>
        /// The defaults are returned when the field lies outside the buffer, as FieldModelInt32
        /// does.
        /// </summary>
        public abstract void Get(out T value, T defaults);

        /// <summary>
        /// Set the value
        /// </summary>
        public abstract void Set(T value);
    }
}
