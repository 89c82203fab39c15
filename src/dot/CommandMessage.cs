using System;

namespace dot {
    /// <summary>
    /// Fast Binary Encoding CommandMessage struct
    /// </summary>
    public struct CommandMessage : IComparable, IComparable<CommandMessage>, IEquatable<CommandMessage>
    {
        /// <summary>
        /// Held by value, so copying or assigning this struct also copies the Message.
        /// </summary>
        public Message parent;

        /// <summary>
        /// Read-only pass-through to parent's id. There is no setter on this struct.
        /// </summary>
        public System.Guid id { get { return parent.id; } }

        /// <summary>
        /// Message type constant
        /// </summary>
        public const long FBETypeConst = 11001;

        /// <summary>
        /// Get message type
        /// </summary>
        public long FBEType { get { return FBETypeConst; } }

        /// <summary>
        /// Get the default value of the Fast Binary Encoding struct
        /// </summary>
        public static CommandMessage Default { get { return new CommandMessage(Message.Default); } }

        #region Constructors

        /// <summary>
        /// Initialize Fast Binary Encoding struct with default values
        /// </summary>
        /// <param name="parent">Struct Message</param>
        public CommandMessage(Message parent)
        { 
            this.parent = parent;
        }

        #endregion

        #region Clone operator

        /// <summary>
        /// Clone the Fast Binary Encoding struct
        /// </summary>
        public CommandMessage Clone()
        {
            // Starts from the zero value, then copies parent through Message.Clone instead of
            // plain assignment.
            var clone = new CommandMessage();
            clone.parent = parent.Clone();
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
            if (other is CommandMessage)
                return CompareTo((CommandMessage)other);
            throw new ArgumentException("Incorrect type!", "other");
        }

        /// <summary>
        /// Compares struct with Fast Binary Encoding struct and returns a value indicating whether one is less than, equal to, or greater than the other
        /// </summary>
        /// <param name="other">Fast Binary Encoding struct to compare with this struct</param>
        public int CompareTo(CommandMessage other)
        { 
            // Ordering rests entirely on parent, because this struct adds no fields of its own.
            int result = parent.CompareTo(other.parent);
            if (result != 0)
                return result;
            return 0;
        }

        #endregion

        #region IEquatable interface

        /// <summary>
        /// Both operators go through CompareTo, not Equals.
        /// </summary>
        public static bool operator ==(CommandMessage lhs, CommandMessage rhs) => lhs.CompareTo(rhs) == 0;
        public static bool operator !=(CommandMessage lhs, CommandMessage rhs) => lhs.CompareTo(rhs) != 0;

        /// <summary>
        /// Check if this Fast Binary Encoding struct equals to other object
        /// </summary>
        /// <param name="other">An object to compare with this instance</param>
        public override bool Equals(object other)
        {
            // Unlike CompareTo(object), a null or a different type returns false instead of
            // throwing.
            if (other is CommandMessage)
                return Equals((CommandMessage)other);
            return false;
        }

        /// <summary>
        /// Check if this Fast Binary Encoding struct equals to other Fast Binary Encoding struct
        /// </summary>
        /// <param name="other">Fast Binary Encoding struct to compare with this struct</param>
        public bool Equals(CommandMessage other)
        {
            // Equality is decided by parent alone.
            if (!parent.Equals(other.parent))
                return false;
            return true;
        }

        #endregion

        #region Object overrides

        public override int GetHashCode()
        {
            // Delegates to parent so that hashing follows Equals, which compares only parent.
            return parent.GetHashCode();
        }

        /// <summary>
        /// Get the Fast Binary Encoding struct as a string
        /// </summary>
        public override string ToString()
        {
            // parent's text is nested inside, giving output like CommandMessage(Message(...)).
            return "CommandMessage(" + parent.ToString() + ")";
        }

        #endregion

        #region Field model

        /// <summary>
        /// Create the field model of the Fast Binary Encoding struct
        /// </summary>
        public static FBE.FieldModelValueType<CommandMessage> CreateFieldModel(FBE.Buffer buffer, long offset)
        {
            // Each call returns a new field model bound to the given buffer and offset.
            return new FBE.dot.FieldModelCommandMessage(buffer, offset);
        }

        #endregion
    }
}
