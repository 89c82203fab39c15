/*
 * Turns a received message into a full value and hands it to a listener, choosing the handler by
 * the message's type number. OnReceiveListener attaches that type's model to the received bytes,
 * checks it in debug builds, deserializes into a field kept per type, optionally logs the value's
 * text, and calls the matching OnReceive overload. It returns true for the four known types and
 * false for any other.
 */
using System;

namespace FBE.dot
{
    /// <summary>
    /// Fast Binary Encoding receiver interface
    /// </summary>
    public interface IReceiverListener : FBE.IReceiverListener
    {
        /// <summary>
        /// With these empty defaults, a message type the listener does not implement is received
        /// and then dropped.
        /// </summary>
        void OnReceive(global::dot.UpgradeBuildingCommandMessage value) {}
        void OnReceive(global::dot.Message value) {}
        void OnReceive(global::dot.LoginRequestMessage value) {}
        void OnReceive(global::dot.CommandMessage value) {}
    };

    /// <summary>
    /// Fast Binary Encoding receiver
    /// </summary>
    public class Receiver : FBE.Receiver, IReceiverListener
    {
        /// <summary>
        /// Last received value per type; each receive of that type overwrites it, and the listener
        /// is handed the value read from this field.
        /// </summary>
        private global::dot.UpgradeBuildingCommandMessage UpgradeBuildingCommandMessageValue;
        private global::dot.Message MessageValue;
        private global::dot.LoginRequestMessage LoginRequestMessageValue;
        private global::dot.CommandMessage CommandMessageValue;

        /// <summary>
        /// Built with the parameterless constructor and pointed at each received message by Attach
        /// before use.
        /// </summary>
        private readonly UpgradeBuildingCommandMessageModel UpgradeBuildingCommandMessageModel;
        private readonly MessageModel MessageModel;
        private readonly LoginRequestMessageModel LoginRequestMessageModel;
        private readonly CommandMessageModel CommandMessageModel;

        public Receiver() : base(false)
        {
            UpgradeBuildingCommandMessageValue = global::dot.UpgradeBuildingCommandMessage.Default;
            UpgradeBuildingCommandMessageModel = new UpgradeBuildingCommandMessageModel();
            MessageValue = global::dot.Message.Default;
            MessageModel = new MessageModel();
            LoginRequestMessageValue = global::dot.LoginRequestMessage.Default;
            LoginRequestMessageModel = new LoginRequestMessageModel();
            CommandMessageValue = global::dot.CommandMessage.Default;
            CommandMessageModel = new CommandMessageModel();
        }

        public Receiver(Buffer buffer) : base(buffer, false)
        {
            UpgradeBuildingCommandMessageValue = global::dot.UpgradeBuildingCommandMessage.Default;
            UpgradeBuildingCommandMessageModel = new UpgradeBuildingCommandMessageModel();
            MessageValue = global::dot.Message.Default;
            MessageModel = new MessageModel();
            LoginRequestMessageValue = global::dot.LoginRequestMessage.Default;
            LoginRequestMessageModel = new LoginRequestMessageModel();
            CommandMessageValue = global::dot.CommandMessage.Default;
            CommandMessageModel = new CommandMessageModel();
        }

        /// <summary>
        /// The receiver acts as its own listener unless OnReceiveListener is given another one.
        /// </summary>
        internal override bool OnReceive(long type, byte[] buffer, long offset, long size) { return OnReceiveListener(this, type, buffer, offset, size); }
        internal bool OnReceiveListener(IReceiverListener listener, long type, byte[] buffer, long offset, long size)
        {
            // Receive and process UpgradeBuildingCommandMessage value
            if ((type == global::dot.UpgradeBuildingCommandMessage.FBETypeConst))
            {
                UpgradeBuildingCommandMessageModel.Attach(buffer, offset);
                System.Diagnostics.Debug.Assert((UpgradeBuildingCommandMessageModel.Verify()), "dot.UpgradeBuildingCommandMessage validation failed!");
                // Deserialize writes straight into the cached field; on a short or unreadable
                // message it stores the type's Default and returns 0.
                long fbeResult = UpgradeBuildingCommandMessageModel.Deserialize(out UpgradeBuildingCommandMessageValue);
                // The result is only asserted, so in release builds the listener is still called
                // when the value fell back to Default.
                System.Diagnostics.Debug.Assert((fbeResult > 0), "dot.UpgradeBuildingCommandMessage deserialization failed!");

                // Logging comes from the base receiver; the value's ToString text goes to
                // OnReceiveLog before the value handler runs.
                if (Logging)
                {
                    listener.OnReceiveLog(UpgradeBuildingCommandMessageValue.ToString());
                }
                listener.OnReceive(UpgradeBuildingCommandMessageValue);
                return true;
            }
            // Receive and process Message value
            else if ((type == global::dot.Message.FBETypeConst))
            {
                MessageModel.Attach(buffer, offset);
                System.Diagnostics.Debug.Assert((MessageModel.Verify()), "dot.Message validation failed!");
                long fbeResult = MessageModel.Deserialize(out MessageValue);
                System.Diagnostics.Debug.Assert((fbeResult > 0), "dot.Message deserialization failed!");

                if (Logging)
                {
                    listener.OnReceiveLog(MessageValue.ToString());
                }
                listener.OnReceive(MessageValue);
                return true;
            }
            // Receive and process LoginRequestMessage value
            else if ((type == global::dot.LoginRequestMessage.FBETypeConst))
            {
                LoginRequestMessageModel.Attach(buffer, offset);
                System.Diagnostics.Debug.Assert((LoginRequestMessageModel.Verify()), "dot.LoginRequestMessage validation failed!");
                long fbeResult = LoginRequestMessageModel.Deserialize(out LoginRequestMessageValue);
                System.Diagnostics.Debug.Assert((fbeResult > 0), "dot.LoginRequestMessage deserialization failed!");

                if (Logging)
                {
                    listener.OnReceiveLog(LoginRequestMessageValue.ToString());
                }
                listener.OnReceive(LoginRequestMessageValue);
                return true;
            }
            // Receive and process CommandMessage value
            else if ((type == global::dot.CommandMessage.FBETypeConst))
            {
                CommandMessageModel.Attach(buffer, offset);
                System.Diagnostics.Debug.Assert((CommandMessageModel.Verify()), "dot.CommandMessage validation failed!");
                long fbeResult = CommandMessageModel.Deserialize(out CommandMessageValue);
                System.Diagnostics.Debug.Assert((fbeResult > 0), "dot.CommandMessage deserialization failed!");

                if (Logging)
                {
                    listener.OnReceiveLog(CommandMessageValue.ToString());
                }
                listener.OnReceive(CommandMessageValue);
                return true;
            }
            // Unrecognised type numbers are left to the caller.
            return false;
        }
    }
}
