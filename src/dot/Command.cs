using System;
using System.Text;

namespace dot {
    /// <summary>
    /// Fast Binary Encoding Command struct
    /// </summary>
    public struct Command : IComparable, IComparable<Command>, IEquatable<Command>
    {
        /// <summary>
        /// Message type constant
        /// </summary>
        public const long FBETypeConst = 4;

        /// <summary>
        /// Get message type
        /// </summary>
        public long FBEType { get { return FBETypeConst; } }

        /// <summary>
        /// Get the default value of the Fast Binary Encoding struct
        /// </summary>
        public static Command Default { get { return new Command(); } }

        #region Clone operator

        /// <summary>
        /// Clone the Fast Binary Encoding struct
        /// </summary>
        public Command Clone()
        {
            // There are no fields, so a fresh zero value is already a complete copy.
            var clone = new Command();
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
            if (other is Command)
                return CompareTo((Command)other);
            throw new ArgumentException("Incorrect type!", "other");
        }

        /// <summary>
        /// Compares struct with Fast Binary Encoding struct and returns a value indicating whether one is less than, equal to, or greater than the other
        /// </summary>
        /// <param name="other">Fast Binary Encoding struct to compare with this struct</param>
        public int CompareTo(Command other)
        { 
            // With no fields to compare, every Command orders as equal to every other.
            return 0;
        }

        #endregion

        #region IEquatable interface

        /// <summary>
        /// Both operators go through CompareTo, which always returns 0 here. So == is always true
        /// and != is always false.
        /// </summary>
        public static bool operator ==(Command lhs, Command rhs) => lhs.CompareTo(rhs) == 0;
        public static bool operator !=(Command lhs, Command rhs) => lhs.CompareTo(rhs) != 0;

        /// <summary>
        /// Check if this Fast Binary Encoding struct equals to other object
        /// </summary>
        /// <param name="other">An object to compare with this instance</param>
        public override bool Equals(object other)
        {
            // A null or a different type returns false instead of throwing.
            if (other is Command)
                return Equals((Command)other);
            return false;
        }

        /// <summary>
        /// Check if this Fast Binary Encoding struct equals to other Fast Binary Encoding struct
        /// </summary>
        /// <param name="other">Fast Binary Encoding struct to compare with this struct</param>
        public bool Equals(Command other)
        {
            // With no fields, any two Command values are equal.
            return true;
        }

        #endregion

        #region Object overrides

        public override int GetHashCode()
        {
            // A constant hash keeps equal values hashing alike, since every Command is equal.
            return 0;
        }

        /// <summary>
        /// Get the Fast Binary Encoding struct as a string
        /// </summary>
        public override string ToString()
        {
            return "Command()";
        }

        #endregion

        #region Field model

        /// <summary>
        /// Create the field model of the Fast Binary Encoding struct
        /// </summary>
        public static FBE.FieldModelValueType<Command> CreateFieldModel(FBE.Buffer buffer, long offset)
        {
            // Each call returns a new field model bound to the given buffer and offset.
            return new FBE.dot.FieldModelCommand(buffer, offset);
        }

        #endregion
    }
}
