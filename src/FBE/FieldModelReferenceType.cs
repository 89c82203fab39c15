using System;

namespace FBE
{
    /// <summary>
    /// Fast Binary Encoding field model of a reference type
    /// </summary>
    public abstract class FieldModelReferenceType<T> : FieldModel where T : class
    {
        protected FieldModelReferenceType(Buffer buffer, long offset) : base(buffer, offset) {}

        /// <summary>
        /// Create the field model of the given base type
        /// </summary>
        public static FieldModelReferenceType<T> CreateFieldModel(BaseTypes type, Buffer buffer, long offset)
        {
            // Only STRING is supported; any other base type throws NotSupportedException.
            switch (type)
            {
                // The cast goes through object because T is generic. It throws
                // InvalidCastException at runtime unless T is string.
                case BaseTypes.STRING: return (FieldModelReferenceType<T>)(object)new FieldModelString(buffer, offset);
                default: throw new NotSupportedException("Unsupported base type: " + type);
            }
        }

        /// <summary>
        /// Get the value
        /// </summary>
        public abstract void Get(out T value);

        /// <summary>
        /// Set the value
        /// </summary>
        public abstract void Set(T value);
    }
}
