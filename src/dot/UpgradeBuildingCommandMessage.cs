using System;
using System.Text;

namespace dot {
    /// <summary>
    /// Fast Binary Encoding UpgradeBuildingCommandMessage struct
    /// </summary>
    public struct UpgradeBuildingCommandMessage : IComparable, IComparable<UpgradeBuildingCommandMessage>, IEquatable<UpgradeBuildingCommandMessage>
    {
        /// <summary>
        /// Held by value, so copying or assigning this struct also copies the whole parent.
        /// </summary>
        public CommandMessage parent;

        /// <summary>
        /// Read-only Guid forwarded from parent. It differs from the int field Id below only by
        /// case, and C# treats the two as separate members.
        /// </summary>
        public System.Guid id { get { return parent.id; } }

        /// <summary>
        /// This struct's own int field. It is unrelated to the Guid id above.
        /// </summary>
        public int Id;

        /// <summary>
        /// Message type constant
        /// </summary>
        public const long FBETypeConst = 2;

        /// <summary>
        /// Get message type
        /// </summary>
        public long FBEType { get { return FBETypeConst; } }

        /// <summary>
        /// Get the default value of the Fast Binary Encoding struct
        /// </summary>
        public static UpgradeBuildingCommandMessage Default { get { return new UpgradeBuildingCommandMessage(CommandMessage.Default, 0); } }

        #region Constructors

        /// <summary>
        /// Initialize Fast Binary Encoding struct with default values
        /// </summary>
        /// <param name="parent">Struct CommandMessage</param>
        /// <param name="Id">Field Id with default value 0</param>
        public UpgradeBuildingCommandMessage(CommandMessage parent, int Id)
        { 
            this.parent = parent;
            this.Id = Id;
        }

        #endregion

        #region Clone operator

        /// <summary>
        /// Clone the Fast Binary Encoding struct
        /// </summary>
        public UpgradeBuildingCommandMessage Clone()
        {
            // Starts from the zero value, then copies each field; parent goes through its own
            // Clone instead of plain assignment.
            var clone = new UpgradeBuildingCommandMessage();
            clone.parent = parent.Clone();
            clone.Id = Id;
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
            if (other is UpgradeBuildingCommandMessage)
                return CompareTo((UpgradeBuildingCommandMessage)other);
            throw new ArgumentException("Incorrect type!", "other");
        }

        /// <summary>
        /// Compares struct with Fast Binary Encoding struct and returns a value indicating whether one is less than, equal to, or greater than the other
        /// </summary>
        /// <param name="other">Fast Binary Encoding struct to compare with this struct</param>
        public int CompareTo(UpgradeBuildingCommandMessage other)
        { 
            // Orders by parent first, then Id. Id only breaks ties between equal parents.
            int result = parent.CompareTo(other.parent);
            if (result != 0)
                return result;
            result = Id.CompareTo(other.Id);
            if (result != 0)
                return result;
            return 0;
        }

        #endregion

        #region IEquatable interface

        /// <summary>
        /// Both operators go through CompareTo, not Equals.
        /// </summary>
        public static bool operator ==(UpgradeBuildingCommandMessage lhs, UpgradeBuildingCommandMessage rhs) => lhs.CompareTo(rhs) == 0;
        public static bool operator !=(UpgradeBuildingCommandMessage lhs, UpgradeBuildingCommandMessage rhs) => lhs.CompareTo(rhs) != 0;

        /// <summary>
        /// Check if this Fast Binary Encoding struct equals to other object
        /// </summary>
        /// <param name="other">An object to compare with this instance</param>
        public override bool Equals(object other)
        {
            // Unlike CompareTo(object), a null or a different type returns false instead of
            // throwing.
            if (other is UpgradeBuildingCommandMessage)
                return Equals((UpgradeBuildingCommandMessage)other);
            return false;
        }

        /// <summary>
        /// Check if this Fast Binary Encoding struct equals to other Fast Binary Encoding struct
        /// </summary>
        /// <param name="other">Fast Binary Encoding struct to compare with this struct</param>
        public bool Equals(UpgradeBuildingCommandMessage other)
        {
            // Both parent and Id must match. A difference in either one makes the values unequal.
            if (!parent.Equals(other.parent))
                return false;
            if (!Id.Equals(other.Id))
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
                // Example: a parent hash of 10 and an Id of 3 give (10 * 397) ^ 3 = 3970 ^ 3 =
                // 3969.
                hash = (hash * 397) ^ Id.GetHashCode();
                return hash;
            }
        }

        /// <summary>
        /// Get the Fast Binary Encoding struct as a string
        /// </summary>
        public override string ToString()
        {
            // Prints the int Id. The Guid id appears only inside parent's nested text.
            return "UpgradeBuildingCommandMessage(" + parent.ToString() + ", " + Id + ")";
        }

        #endregion

        #region Field model

        /// <summary>
        /// Create the field model of the Fast Binary Encoding struct
        /// </summary>
        public static FBE.FieldModelValueType<UpgradeBuildingCommandMessage> CreateFieldModel(FBE.Buffer buffer, long offset)
        {
            // Each call returns a new field model bound to the given buffer and offset.
            return new FBE.dot.FieldModelUpgradeBuildingCommandMessage(buffer, offset);
        }

        #endregion
    }
}
