using System;
using System.Text;

namespace dot {
    /// <summary>
    /// Fast Binary Encoding Message struct
    /// </summary>
    public struct Message : IComparable, IComparable<Message>, IEquatable<Message>
    {
        /// <summary>
        /// Get-only auto-property, so it can be assigned only from a constructor of this struct.
        /// </summary>
        public System.Guid id { get; }

        /// <summary>
        /// Message type constant
        /// </summary>
        public const long FBETypeConst = 5;

        /// <summary>
        /// Get message type
        /// </summary>
        public long FBEType { get { return FBETypeConst; } }

        /// <summary>
        /// Get the default value of the Fast Binary Encoding struct
        /// </summary>
        public static Message Default { get { return new Message(); } }

        #region Clone operator

        /// <summary>
        /// Clone the Fast Binary Encoding struct
        /// </summary>
        public Message Clone()
        {
            // Starts from the zero value of the struct.
            var clone = new Message();
            return clone;
        }

        #endregion

        #region IComparable interface

        /// <summary>
        /// Compares two objects and returns a value indicating whether one is less than, equal to, or greater than the other
        /// </summary>
        /// <param name="other">An object to compare with this instance</param>
        public int CompareTo(object other)
        {
            // A null or any other type throws ArgumentException instead of returning an ordering.
            if (other is Message)
                return CompareTo((Message)other);
            throw new ArgumentException("Incorrect type!", "other");
        }

        /// <summary>
        /// Compares struct with Fast Binary Encoding struct and returns a value indicating whether one is less than, equal to, or greater than the other
        /// </summary>
        /// <param name="other">Fast Binary Encoding struct to compare with this struct</param>
        public int CompareTo(Message other)
        { 
            return 0;
        }

        #endregion

        #region IEquatable interface

        /// <summary>
        /// Both operators go through CompareTo, not Equals.
        /// </summary>
        public static bool operator ==(Message lhs, Message rhs) => lhs.CompareTo(rhs) == 0;
        public static bool operator !=(Message lhs, Message rhs) => lhs.CompareTo(rhs) != 0;

        /// <summary>
        /// Check if this Fast Binary Encoding struct equals to other object
        /// </summary>
        /// <param name="other">An object to compare with this instance</param>
        public override bool Equals(object other)
        {
            // Unlike CompareTo(object), a null or a different type returns false instead of
            // throwing.
            if (other is Message)
                return Equals((Message)other);
            return false;
        }

        /// <summary>
        /// Check if this Fast Binary Encoding struct equals to other Fast Binary Encoding struct
        /// </summary>
        /// <param name="other">Fast Binary Encoding struct to compare with this struct</param>
        public bool Equals(Message other)
        {
            // Equality is decided by id alone.
            if (!id.Equals(other.id))
                return false;
            return true;
        }

        #endregion

        #region Object overrides

        public override int GetHashCode()
        {
            // The hash comes from id alone, matching what Equals compares.
            return id.GetHashCode();
        }

        /// <summary>
        /// Get the Fast Binary Encoding struct as a string
        /// </summary>
        public override string ToString()
        {
            // Guid.ToString() uses the hyphenated 36-character form.
            return "Message(" + id.ToString() + ")";
        }

        #endregion

        #region Field model

        /// <summary>
        /// Create the field model of the Fast Binary Encoding struct
        /// </summary>
        public static FBE.FieldModelValueType<Message> CreateFieldModel(FBE.Buffer buffer, long offset)
        {
            // Each call returns a new field model bound to the given buffer and offset.
            return new FBE.dot.FieldModelMessage(buffer, offset);
        }

        #endregion
    }
}
