/*
 * Test doubles for the generated dot sender, receiver, proxy and client, each recording what
 * passes through it in public lists for assertions. LinkedSender copies each sent block and passes
 * it to a Deliver callback, which a test can point at a receiver to link both ends.
 * RecordingReceiver keeps decoded messages, RecordingProxy keeps raw bytes plus picked fields, and
 * RecordingClient keeps its sent bytes and tags log lines by direction.
 */
using System;
using System.Collections.Generic;
using dot;

namespace DoT.Tests
{
    // Sender whose OnSend records the bytes and hands them on
    class LinkedSender : FBE.dot.Sender, FBE.ISenderListener
    {
        public readonly List<byte[]> Sent = new List<byte[]>();
        public readonly List<string> Logs = new List<string>();
        /// <summary>
        /// Starts as a no-op so OnSend can call it before a test assigns it.
        /// </summary>
        public Action<byte[], long, long> Deliver = (buffer, offset, size) => { };

        public long OnSend(byte[] buffer, long offset, long size)
        {
            // Copied because the send buffer is reused once the send returns.
            Sent.Add(buffer.AsSpan((int)offset, (int)size).ToArray());
            Deliver(buffer, offset, size);
            // Reporting the full size marks every byte as sent.
            return size;
        }

        public void OnSendLog(string message) { Logs.Add(message); }
    }

    class RecordingReceiver : FBE.dot.Receiver, FBE.dot.IReceiverListener
    {
        /// <summary>
        /// A single list for all message types in arrival order; tests tell entries apart by their
        /// runtime type.
        /// </summary>
        public readonly List<object> Received = new List<object>();
        public readonly List<string> Logs = new List<string>();

        public void OnReceive(UpgradeBuildingCommandMessage value) { Received.Add(value); }
        public void OnReceive(Message value) { Received.Add(value); }
        public void OnReceive(LoginRequestMessage value) { Received.Add(value); }
        public void OnReceive(CommandMessage value) { Received.Add(value); }
        public void OnReceiveLog(string message) { Logs.Add(message); }
    }

    class RecordingProxy : FBE.dot.Proxy, FBE.dot.IProxyListener
    {
        /// <summary>
        /// Each entry holds the message type, a copy of its bytes, and the fields decoded from it,
        /// or null where none are picked.
        /// </summary>
        public readonly List<(long Type, byte[] Bytes, object Fields)> Proxied = new List<(long, byte[], object)>();

        void Add(long type, byte[] buffer, long offset, long size, object fields) { Proxied.Add((type, buffer.AsSpan((int)offset, (int)size).ToArray(), fields)); }

        public void OnProxy(FBE.dot.UpgradeBuildingCommandMessageModel model, long type, byte[] buffer, long offset, long size)
        {
            // Reads only the Id through the model's field model, from whatever bytes the model's
            // buffer holds.
            model.model.Id.Get(out int id);
            Add(type, buffer, offset, size, id);
        }
        public void OnProxy(FBE.dot.MessageModel model, long type, byte[] buffer, long offset, long size) { Add(type, buffer, offset, size, null); }
        public void OnProxy(FBE.dot.LoginRequestMessageModel model, long type, byte[] buffer, long offset, long size)
        {
            model.model.userId.Get(out int userId);
            model.model.token.Get(out string token);
            // A boxed tuple pairs the user id with the token.
            Add(type, buffer, offset, size, (userId, token));
        }
        public void OnProxy(FBE.dot.CommandMessageModel model, long type, byte[] buffer, long offset, long size) { Add(type, buffer, offset, size, null); }
    }

    // Client whose OnSend records the bytes
    class RecordingClient : FBE.dot.Client, FBE.IClientListener
    {
        public readonly List<byte[]> Sent = new List<byte[]>();
        public readonly List<string> Logs = new List<string>();

        public long OnSend(byte[] buffer, long offset, long size)
        {
            Sent.Add(buffer.AsSpan((int)offset, (int)size).ToArray());
            // As in LinkedSender, reporting the full size marks every byte as sent.
            return size;
        }

        /// <summary>
        /// The prefix tells send and receive entries apart in the shared Logs list.
        /// </summary>
        public void OnSendLog(string message) { Logs.Add("send " + message); }
        public void OnReceiveLog(string message) { Logs.Add("receive " + message); }
    }
}
