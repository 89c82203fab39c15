using System;

namespace FBE
{
    /// <summary>
    /// Fast Binary Encoding receiver listener interface
    /// </summary>
    public interface IReceiverListener
    {
        /// <summary>
        /// A default interface member, so listeners need not implement it.
        /// </summary>
        void OnReceiveLog(string message) {}
    }

    /// <summary>
    /// Fast Binary Encoding base receiver
    /// </summary>
    public abstract class Receiver
    {
        /// <summary>
        /// Receive buffer: the bytes of a message that has not fully arrived
        /// </summary>
        public Buffer Buffer { get; }
        /// <summary>
        /// Logging flag
        /// </summary>
        public bool Logging { get; set; }

        /// <param name="final">Final models flag (this project has no final models)</param>
        protected Receiver(bool final) : this(new Buffer(), final) {}
        protected Receiver(Buffer buffer, bool final) { Buffer = buffer; }

        /// <summary>
        /// Receive the given bytes and handle each message that is complete
        /// </summary>
        public void Receive(byte[] buffer, long offset, long size) { Receive(Buffer, buffer, offset, size, OnReceive); }

        internal static void Receive(Buffer pending, byte[] buffer, long offset, long size, Func<long, byte[], long, long, bool> onReceive)
        {
            // Incoming bytes are appended after any partial message left by the previous call, so
            // a message may span calls.
            long position = pending.Allocate(size);
            Array.Copy(buffer, offset, pending.Data, position, size);

            // Each message: [uint32 full size][uint32 struct offset]...[struct: uint32 size, uint32 type, fields]
            long processed = 0;
            // At least 8 bytes are needed to read the full size and the struct offset.
            while ((pending.Size - processed) >= 8)
            {
                long messageSize = Buffer.ReadUInt32(pending.Data, processed);
                // A size below the 8-byte header, or a message not fully arrived, stops the loop.
                // Its bytes stay pending.
                if ((messageSize < 8) || ((pending.Size - processed) < messageSize))
                    break;

                long structOffset = Buffer.ReadUInt32(pending.Data, processed + 4);
                // The struct offset is relative to the message start. Type 0 is passed when the
                // struct's size and type words lie outside the message.
                long type = ((structOffset + 8) <= messageSize) ? Buffer.ReadUInt32(pending.Data, processed + structOffset + 4) : 0;
                // The handler gets the pending array and the message position. The bytes move once
                // Remove runs, so they are valid only during the call.
                onReceive(type, pending.Data, processed, messageSize);
                processed += messageSize;
            }
            // Drops the handled messages and moves the remainder to the front. For example, with
            // 30 bytes pending and 20 processed, 10 remain at position 0.
            pending.Remove(0, processed);
        }

        /// <summary>
        /// Handle the message of the given type
        /// </summary>
        /// <returns>'true' if the message type is handled</returns>
        internal abstract bool OnReceive(long type, byte[] buffer, long offset, long size);
    }
}
