/*
 * Gives each base value kind, boolean through timestamp, a fixed integer code from 0 to 18.
 */
namespace FBE
{
    public enum BaseTypes
    {
        /// <summary>
        /// A default-initialized value equals BOOL, since its code is zero.
        /// </summary>
        BOOL = 0,
        BYTE = 1,
        BYTES = 2,
        CHAR = 3,
        WCHAR = 4,
        INT8 = 5,
        UINT8 = 6,
        INT16 = 7,
        UINT16 = 8,
        INT32 = 9,
        UINT32 = 10,
        INT64 = 11,
        UINT64 = 12,
        FLOAT = 13,
        DOUBLE = 14,
        DECIMAL = 15,
        UUID = 16,
        STRING = 17,
        TIMESTAMP = 18
    }
}
