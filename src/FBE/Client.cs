using System;

namespace FBE
{
    /// <summary>
    /// Fast Binary Encoding client listener interface
    /// </summary>
    public interface IClientListener : ISenderListener, IReceiverListener
    {
    }

    /// <summary>
    /// Fast Binary Encoding base client: sends as the sender does and receives as the receiver does
    /// </summary>
    public abstract class Client
    {
        /// <summary>
        /// Send buffer
        /// </summary>
        public Buffer SendBuffer { get; }
        /// <summary>
        /// Receive buffer: the bytes of a message that has not fully arrived
        /// </summary>
        public Buffer ReceiveBuffer { get; }
        /// <summary>
        /// Logging flag
        /// </summary>
        public bool Logging { get; set; }

        /// <param name="final">Final models flag (this project has no final models)</param>
        protected Client(bool final) : this(new Buffer(), new Buffer(), final) {}
        /// <summary>
        /// The buffers are kept by reference, so the caller sees every write to them.
        /// </summary>
        protected Client(Buffer sendBuffer, Buffer receiveBuffer, bool final)
        {
            SendBuffer = sendBuffer;
            ReceiveBuffer = receiveBuffer;
        }

        /// <summary>
        /// Send the serialized bytes of the send buffer to the listener
        /// </summary>
        /// <returns>Size of the bytes sent</returns>
        public long SendSerialized(ISenderListener listener, long size) { return Sender.SendSerialized(SendBuffer, listener, size); }

        /// <summary>
        /// Receive the given bytes and handle each message that is complete
        /// </summary>
        public void Receive(byte[] buffer, long offset, long size) { Receiver.Receive(ReceiveBuffer, buffer, offset, size, OnReceive); }

        /// <summary>
        /// Handle the message of the given type
        /// </summary>
        /// <returns>'true' if the message type is handled</returns>
        internal abstract bool OnReceive(long type, byte[] buffer, long offset, long size);

        /// <summary>
        /// Reset the client: empty its buffers and reset its requests
        /// </summary>
        public void Reset()
        {
            // Both buffers are emptied before the request hook runs, so a derived reset sees empty
            // buffers.
            SendBuffer.Reset();
            ReceiveBuffer.Reset();
            ResetRequests();
        }

        /// <summary>
        /// Watchdog the client's requests
        /// </summary>
        public void Watchdog(DateTime utc) { WatchdogRequests(utc); }

        /// <summary>
        /// Hooks for derived clients; the base tracks no requests.
        /// </summary>
        internal virtual void ResetRequests() {}
        internal virtual void WatchdogRequests(DateTime utc) {}
    }
}
