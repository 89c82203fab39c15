using System;
using System.Text;

namespace dot {
    /// <summary>
    /// Fast Binary Encoding CastSpellCommandMessage struct
    /// </summary>
    public struct CastSpellCommandMessage : IComparable, IComparable<CastSpellCommandMessage>, IEquatable<CastSpellCommandMessage>
    {
        /// <summary>
        /// Held by value, so copying or assigning this struct also copies the whole parent.
        /// </summary>
        public CommandMessage parent;

        public int dataId;

        /// <summary>
        /// Message type constant
        /// </summary>
        public const long FBETypeConst = 3;

        /// <summary>
        /// Get message type
        /// </summary>
        public long FBEType { get { return FBETypeConst; } }

        /// <summary>
        /// Get the default value of the Fast Binary Encoding struct
        /// </summary>
        public static CastSpellCommandMessage Default { get { return new CastSpellCommandMessage(CommandMessage.Default, 0); } }

        #region Constructors

        /// <summary>
        /// Initialize Fast Binary Encoding struct with default values
        /// </summary>
        /// <param name="parent">Struct CommandMessage</param>
        /// <param name="dataId">Field dataId with default value 0</param>
        public CastSpellCommandMessage(CommandMessage parent, int dataId)
        { 
            this.parent = parent;
            this.dataId = dataId;
        }

        #endregion

        #region Clone operator

        /// <summary>
        /// Clone the Fast Binary Encoding struct
        /// </summary>
        public CastSpellCommandMessage Clone()
        {
            // Starts from the zero value, then copies each field; parent goes through its own
            // Clone instead of plain assignment.
            var clone = new CastSpellCommandMessage();
            clone.parent = parent.Clone();
            clone.dataId = dataId;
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
            if (other is CastSpellCommandMessage)
                return CompareTo((CastSpellCommandMessage)other);
            throw new ArgumentException("Incorrect type!", "other");
        }

        /// <summary>
        /// Compares struct with Fast Binary Encoding struct and returns a value indicating whether one is less than, equal to, or greater than the other
        /// </summary>
        /// <param name="other">Fast Binary Encoding struct to compare with this struct</param>
        public int CompareTo(CastSpellCommandMessage other)
        { 
            // Orders by parent first, then dataId. dataId only breaks ties between equal parents.
            int result = parent.CompareTo(other.parent);
            if (result != 0)
                return result;
            result = dataId.CompareTo(other.dataId);
            if (result != 0)
                return result;
            return 0;
        }

        #endregion

        #region IEquatable interface

        /// <summary>
        /// Both operators go through CompareTo, not Equals.
        /// </summary>
        public static bool operator ==(CastSpellCommandMessage lhs, CastSpellCommandMessage rhs) => lhs.CompareTo(rhs) == 0;
        public static bool operator !=(CastSpellCommandMessage lhs, CastSpellCommandMessage rhs) => lhs.CompareTo(rhs) != 0;

        /// <summary>
        /// Check if this Fast Binary Encoding struct equals to other object
        /// </summary>
        /// <param name="other">An object to compare with this instance</param>
        public override bool Equals(object other)
        {
            // Unlike CompareTo(object), a null or a different type returns false instead of
            // throwing.
            if (other is CastSpellCommandMessage)
                return Equals((CastSpellCommandMessage)other);
            return false;
        }

        /// <summary>
        /// Check if this Fast Binary Encoding struct equals to other Fast Binary Encoding struct
        /// </summary>
        /// <param name="other">Fast Binary Encoding struct to compare with this struct</param>
        public bool Equals(CastSpellCommandMessage other)
        {
            // Both parent and dataId must match. A difference in either one makes the values
            // unequal.
            if (!parent.Equals(other.parent))
                return false;
            if (!dataId.Equals(other.dataId))
                return false;
            return true;
        }

        #endregion

        #region Object overrides

        public override int GetHashCode()
        {
            // unchecked lets the multiply by 397 wrap on overflow instead of throwing in a checked
            // build.
            unchecked
            {
                int hash = parent.GetHashCode();
                // Example: a parent hash of 1 and a dataId of 2 give (1 * 397) ^ 2 = 399.
                hash = (hash * 397) ^ dataId.GetHashCode();
                return hash;
            }
        }

        /// <summary>
        /// Get the Fast Binary Encoding struct as a string
        /// </summary>
        public override string ToString()
        {
            // parent's text is nested inside, so the output shows the whole chain of base structs.
            return "CastSpellCommandMessage(" + parent.ToString() + ", " + dataId + ")";
        }

        #endregion

        #region Field model

        /// <summary>
        /// Create the field model of the Fast Binary Encoding struct
        /// </summary>
        public static FBE.FieldModelValueType<CastSpellCommandMessage> CreateFieldModel(FBE.Buffer buffer, long offset)
        {
            // Each call returns a new field model bound to the given buffer and offset.
            return new FBE.dot.FieldModelCastSpellCommandMessage(buffer, offset);
        }

        #endregion
    }
}
