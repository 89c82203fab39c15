using System;
using System.Text;

namespace dot {
    /// <summary>
    /// Fast Binary Encoding LoginRequestMessage struct
    /// </summary>
    public struct LoginRequestMessage : IComparable, IComparable<LoginRequestMessage>, IEquatable<LoginRequestMessage>
    {
        /// <summary>
        /// Base message embedded by value; it is compared, hashed, cloned and printed before the
        /// own fields.
        /// </summary>
        public Message parent;

        /// <summary>
        /// Read-only here; the id lives in parent and is set there.
        /// </summary>
        public System.Guid id { get { return parent.id; } }

        public int userId;
        public string token;

        /// <summary>
        /// Message type constant
        /// </summary>
        public const long FBETypeConst = 11000;

        /// <summary>
        /// Get message type
        /// </summary>
        public long FBEType { get { return FBETypeConst; } }

        /// <summary>
        /// Get the default value of the Fast Binary Encoding struct
        /// </summary>
        public static LoginRequestMessage Default { get { return new LoginRequestMessage(Message.Default, 0, ""); } }

        #region Constructors

        /// <summary>
        /// Initialize Fast Binary Encoding struct with default values
        /// </summary>
        /// <param name="parent">Struct Message</param>
        /// <param name="userId">Field userId with default value 0</param>
        /// <param name="token">Field token with default value ""</param>
        public LoginRequestMessage(Message parent, int userId, string token)
        { 
            // token is stored as given, null included; CompareTo, GetHashCode and ToString all
            // accept null.
            this.parent = parent;
            this.userId = userId;
            this.token = token;
        }

        #endregion

        #region Clone operator

        /// <summary>
        /// Clone the Fast Binary Encoding struct
        /// </summary>
        public LoginRequestMessage Clone()
        {
            // The parameterless struct constructor zeroes every field; each one is assigned below.
            var clone = new LoginRequestMessage();
            // parent goes through its own Clone; token is shared, and since strings are immutable
            // the copies cannot affect each other.
            clone.parent = parent.Clone();
            clone.userId = userId;
            clone.token = token;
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
            // null and any other type throw ArgumentException instead of being ordered.
            if (other is LoginRequestMessage)
                return CompareTo((LoginRequestMessage)other);
            throw new ArgumentException("Incorrect type!", "other");
        }

        /// <summary>
        /// Compares struct with Fast Binary Encoding struct and returns a value indicating whether one is less than, equal to, or greater than the other
        /// </summary>
        /// <param name="other">Fast Binary Encoding struct to compare with this struct</param>
        public int CompareTo(LoginRequestMessage other)
        { 
            // Ordering is parent first, then userId, then token; later fields only break ties.
            int result = parent.CompareTo(other.parent);
            if (result != 0)
                return result;
            result = userId.CompareTo(other.userId);
            if (result != 0)
                return result;
            // string.Compare uses the current culture, and null sorts before any string.
            result = string.Compare(token, other.token);
            if (result != 0)
                return result;
            return 0;
        }

        #endregion

        #region IEquatable interface

        /// <summary>
        /// == and != are defined through CompareTo, not through Equals.
        /// </summary>
        public static bool operator ==(LoginRequestMessage lhs, LoginRequestMessage rhs) => lhs.CompareTo(rhs) == 0;
        public static bool operator !=(LoginRequestMessage lhs, LoginRequestMessage rhs) => lhs.CompareTo(rhs) != 0;

        /// <summary>
        /// Check if this Fast Binary Encoding struct equals to other object
        /// </summary>
        /// <param name="other">An object to compare with this instance</param>
        public override bool Equals(object other)
        {
            if (other is LoginRequestMessage)
                return Equals((LoginRequestMessage)other);
            return false;
        }

        /// <summary>
        /// Check if this Fast Binary Encoding struct equals to other Fast Binary Encoding struct
        /// </summary>
        /// <param name="other">Fast Binary Encoding struct to compare with this struct</param>
        public bool Equals(LoginRequestMessage other)
        {
            // Field order matches CompareTo; token below uses string.Equals, which is ordinal.
            if (!parent.Equals(other.parent))
                return false;
            if (!userId.Equals(other.userId))
                return false;
            if (!string.Equals(token, other.token))
                return false;
            return true;
        }

        #endregion

        #region Object overrides

        public override int GetHashCode()
        {
            // unchecked lets the multiply by 397 wrap on overflow instead of throwing in checked
            // builds.
            unchecked
            {
                int hash = parent.GetHashCode();
                hash = (hash * 397) ^ userId.GetHashCode();
                // A null token contributes 0 to the hash.
                hash = (hash * 397) ^ (token?.GetHashCode() ?? 0);
                return hash;
            }
        }

        /// <summary>
        /// Get the Fast Binary Encoding struct as a string
        /// </summary>
        public override string ToString()
        {
            // A null token prints as an empty string.
            return "LoginRequestMessage(" + parent.ToString() + ", " + userId + ", " + token + ")";
        }

        #endregion

        #region Field model

        /// <summary>
        /// Create the field model of the Fast Binary Encoding struct
        /// </summary>
        public static FBE.FieldModelValueType<LoginRequestMessage> CreateFieldModel(FBE.Buffer buffer, long offset)
        {
            // Returns the dot field model under the generic value-type field model.
            return new FBE.dot.FieldModelLoginRequestMessage(buffer, offset);
        }

        #endregion
    }
}
