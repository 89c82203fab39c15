/*
 * Exercises the sender, receiver, proxy and client test doubles over the byte stream the sender
 * produces. The shared values are sent, captured as frames, concatenated and fed back in whole,
 * split, mixed with an unsupported frame or twice over. Each test then checks what came out:
 * decoded values in send order, log texts, proxied frames with their type and fields, or client
 * events. Every test builds its own doubles, so nothing carries over between tests except the
 * read-only values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using dot;

namespace DoT.Tests
{
    public class TransportTests
    {
        static readonly LoginRequestMessage Login = new LoginRequestMessage(Message.Default, 17, "session-token");
        static readonly UpgradeBuildingCommandMessage Upgrade = new UpgradeBuildingCommandMessage(CommandMessage.Default, 23);
        /// <summary>
        /// This mixes four types in a fixed order, so the receiver must decode each type in turn
        /// and keep the order.
        /// </summary>
        static readonly object[] Values = { Upgrade, Message.Default, Login, CommandMessage.Default };

        static byte[] Concat(IEnumerable<byte[]> parts) { return parts.SelectMany(part => part).ToArray(); }

        [Fact]
        public void SenderDeliversEachMessageToReceiver()
        {
            var receiver = new RecordingReceiver();
            // Deliver passes each sent frame straight to the receiver, so every Send is received
            // at once.
            var sender = new LinkedSender { Deliver = receiver.Receive };

            Assert.True(sender.Send(Upgrade) > 0);
            Assert.True(sender.Send(Message.Default) > 0);
            Assert.True(sender.Send(Login) > 0);
            Assert.True(sender.Send(CommandMessage.Default) > 0);
            foreach (var value in Values)
                Assert.True(sender.Send(value) > 0);

            // The explicit sends and the loop each deliver the four values, so the receiver sees
            // the list twice in order.
            Assert.Equal(Values.Concat(Values), receiver.Received);
            // Both buffers end empty, so nothing is left pending after whole frames.
            Assert.Equal(0, sender.Buffer.Size);
            Assert.Equal(0, receiver.Buffer.Size);
        }

        [Fact]
        public void ReceiverJoinsMessagesSplitAcrossCalls()
        {
            var sender = new LinkedSender();
            sender.Send(Login);
            sender.Send(Upgrade);
            var bytes = Concat(sender.Sent);

            var receiver = new RecordingReceiver();
            // The cut falls 3 bytes into the second frame. The first call yields only Login, and
            // the receiver holds the partial bytes until the rest arrives.
            int cut = sender.Sent[0].Length + 3;
            receiver.Receive(bytes, 0, cut);
            Assert.Equal(new object[] { Login }, receiver.Received);
            receiver.Receive(bytes, cut, bytes.Length - cut);
            Assert.Equal(new object[] { Login, Upgrade }, receiver.Received);
        }

        [Fact]
        public void ValuesTheSenderDoesNotCarryAreNotSentAndUnknownTypesAreSkipped()
        {
            var castSpell = new CastSpellCommandMessage(CommandMessage.Default, 5);
            var sender = new LinkedSender();
            // CastSpell is not a type this sender carries, so it and a plain string both return 0
            // and produce no frame.
            Assert.Equal(0, sender.Send((object)castSpell));
            Assert.Equal(0, sender.Send("text"));
            Assert.Empty(sender.Sent);

            var model = new FBE.dot.CastSpellCommandMessageModel();
            long size = model.Serialize(castSpell);
            sender.Send(Login);
            // A CastSpell frame written by the bare model is placed before Login. The receiver
            // must step over it and still decode Login.
            var bytes = Concat(new[] { model.Buffer.Data.AsSpan(0, (int)size).ToArray(), sender.Sent[0] });

            var receiver = new RecordingReceiver();
            receiver.Receive(bytes, 0, bytes.Length);
            Assert.Equal(new object[] { Login }, receiver.Received);
        }

        [Fact]
        public void LoggingPassesEachValueText()
        {
            var receiver = new RecordingReceiver { Logging = true };
            var sender = new LinkedSender { Logging = true, Deliver = receiver.Receive };
            sender.Send(Login);
            sender.Send(Upgrade);

            // Both sides log each value's ToString text, in send order.
            var texts = new[] { Login.ToString(), Upgrade.ToString() };
            Assert.Equal(texts, sender.Logs);
            Assert.Equal(texts, receiver.Logs);
        }

        [Fact]
        public void ProxyHandsOnEachMessageWithItsModel()
        {
            var sender = new LinkedSender();
            foreach (var value in Values)
                sender.Send(value);
            var proxy = new RecordingProxy();
            var bytes = Concat(sender.Sent);
            proxy.Receive(bytes, 0, bytes.Length);

            // The proxy reports each frame's type value in send order. Upgrade comes first in
            // Values.
            Assert.Equal(new long[] { 2, 5, 11000, 11001 }, proxy.Proxied.Select(p => p.Type));
            // Each proxied byte array must equal the sender's frame exactly.
            Assert.Equal(sender.Sent, proxy.Proxied.Select(p => p.Bytes));
            // The proxied fields are Upgrade's Id here and an (id, token) tuple for Login.
            Assert.Equal(23, proxy.Proxied[0].Fields);
            Assert.Equal((17, "session-token"), proxy.Proxied[2].Fields);
        }

        [Fact]
        public void ClientSendsReceivesAndRaisesEachEvent()
        {
            var client = new RecordingClient { Logging = true };
            var events = new List<string>();
            // Response, reject and notify handlers are hooked for both message types, and each
            // records its kind and a field.
            client.ReceivedResponse_LoginRequestMessage += value => events.Add("response " + value.token);
            client.ReceivedReject_LoginRequestMessage += value => events.Add("reject " + value.token);
            client.ReceivedNotify_LoginRequestMessage += value => events.Add("notify " + value.token);
            client.ReceivedResponse_UpgradeBuildingCommandMessage += value => events.Add("response " + value.Id);
            client.ReceivedReject_UpgradeBuildingCommandMessage += value => events.Add("reject " + value.Id);
            client.ReceivedNotify_UpgradeBuildingCommandMessage += value => events.Add("notify " + value.Id);

            Assert.True(client.Send(Login) > 0);
            Assert.True(client.Send((object)Upgrade) > 0);
            var bytes = Concat(client.Sent);
            client.Receive(bytes, 0, bytes.Length);

            // Each received message raises its response, reject and notify events in that order.
            Assert.Equal(new[] { "response session-token", "reject session-token", "notify session-token", "response 23", "reject 23", "notify 23" }, events);
            Assert.Equal(new[] { "send " + Login, "send " + Upgrade, "receive " + Login, "receive " + Upgrade }, client.Logs);

            // Reset drops a message cut short, so the next one is read from its start
            client.Receive(bytes, 0, 10);
            client.Reset();
            client.Receive(bytes, 0, bytes.Length);
            // Of the 12 events, 6 come from the first full receive and 6 from this one, so the 10
            // bytes before Reset produced no events.
            Assert.Equal(12, events.Count);
        }
    }
}
