using System;
using System.Buffers.Binary;

namespace FBE
{
    /// <summary>
    /// Fast Binary Encoding buffer: a growing byte array with a current offset
    /// </summary>
    public class Buffer
    {
        /// <summary>
        /// Starts empty, so the first Allocate always resizes.
        /// </summary>
        private byte[] _data = new byte[0];
        private long _size;
        private long _offset;

        /// <summary>
        /// Bytes of the buffer
        /// </summary>
        public byte[] Data { get { return _data; } }
        /// <summary>
        /// Size of the buffer data
        /// </summary>
        public long Size { get { return _size; } }
        /// <summary>
        /// Current offset in the buffer
        /// </summary>
        public long Offset { get { return _offset; } }

        /// <summary>
        /// Attach the buffer to the given bytes, starting at the given offset
        /// </summary>
        public void Attach(byte[] buffer, long offset)
        {
            // The array is used in place, not copied. Size becomes the whole array length, so
            // reads are bounded by the array rather than by any one message in it.
            _data = buffer;
            _size = buffer.Length;
            _offset = offset;
        }

        /// <summary>
        /// Allocate the given size at the end of the buffer
        /// </summary>
        /// <returns>Position of the allocated memory</returns>
        public long Allocate(long size)
        {
            // The new space starts at the old size. Capacity at least doubles. For example,
            // capacity 16, size 10 and Allocate(10) give size 20, capacity max(20, 32) = 32, and
            // return 10.
            long position = _size;
            _size += size;
            if (_size > _data.Length)
                Array.Resize(ref _data, (int)Math.Max(_size, 2 * _data.Length));
            return position;
        }

        /// <summary>
        /// Remove the given size from the buffer, starting at the given position
        /// </summary>
        public void Remove(long position, long size)
        {
            // Moves the bytes after the removed range left over it. Capacity and the current
            // offset are unchanged.
            Array.Copy(_data, position + size, _data, position, _size - position - size);
            _size -= size;
        }

        /// <summary>
        /// Empty the buffer
        /// </summary>
        public void Reset()
        {
            // Keeps the array, so its capacity is reused by later allocations.
            _size = 0;
            _offset = 0;
        }

        /// <summary>
        /// Shift the current offset forward
        /// </summary>
        public void Shift(long offset) { _offset += offset; }

        /// <summary>
        /// Shift the current offset backward
        /// </summary>
        public void Unshift(long offset) { _offset -= offset; }

        #region Little-endian access

        /// <summary>
        /// Positions must fit in an int, and 4 bytes must exist from there within the array.
        /// </summary>
        public static uint ReadUInt32(byte[] buffer, long position) { return BinaryPrimitives.ReadUInt32LittleEndian(buffer.AsSpan((int)position)); }
        public static void Write(byte[] buffer, long position, uint value) { BinaryPrimitives.WriteUInt32LittleEndian(buffer.AsSpan((int)position), value); }

        #endregion
    }
}
