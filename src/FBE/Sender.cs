namespace FBE
{
    /// <summary>
    /// Fast Binary Encoding sender listener interface
    /// </summary>
    public interface ISenderListener
    {
        /// <summary>
        /// Send the given bytes
        /// </summary>
        /// <returns>Size of the bytes sent</returns>
        long OnSend(byte[] buffer, long offset, long size) { return 0; }
        /// <summary>
        /// Default interface members, so listeners implement only what they need.
        /// </summary>
        void OnSendLog(string message) {}
    }

    /// <summary>
    /// Fast Binary Encoding base sender
    /// </summary>
    public abstract class Sender
    {
        /// <summary>
        /// Send buffer
        /// </summary>
        public Buffer Buffer { get; }
        /// <summary>
        /// Logging flag
        /// </summary>
        public bool Logging { get; set; }

        /// <param name="final">Final models flag (this project has no final models)</param>
        protected Sender(bool final) : this(new Buffer(), final) {}
        protected Sender(Buffer buffer, bool final) { Buffer = buffer; }

        /// <summary>
        /// Send the serialized bytes of the buffer to the listener
        /// </summary>
        /// <returns>Size of the bytes sent</returns>
        public long SendSerialized(ISenderListener listener, long size) { return SendSerialized(Buffer, listener, size); }

        internal static long SendSerialized(Buffer buffer, ISenderListener listener, long size)
        {
            // A size of zero or less, as from a failed serialization, sends nothing.
            if (size <= 0)
                return 0;

            // Offers the whole buffer from position 0, not just the given size, so bytes left
            // unsent earlier go first.
            long sent = listener.OnSend(buffer.Data, 0, buffer.Size);
            // Only the bytes the listener reports as sent are removed. For example, with 100 bytes
            // and OnSend returning 60, 40 remain for the next call.
            buffer.Remove(0, sent);
            return sent;
        }
    }
}
