/*
 * Serializes messages of four types into the sender's buffer and passes the resulting size on for
 * sending. All four models are constructed over the same Buffer as the sender, so each Serialize
 * writes a size-prefixed message into that shared buffer. Send(object) picks the typed overload by
 * runtime type, and each typed SendListener serializes, checks the result in debug builds,
 * optionally logs, and ends in SendSerialized.
 */
using System;
using System.Text;

namespace FBE.dot
{
    /// <summary>
    /// Fast Binary Encoding sender interface
    /// </summary>
    public interface ISenderListener : FBE.ISenderListener
    {
    }

    /// <summary>
    /// Fast Binary Encoding sender
    /// </summary>
    public class Sender : FBE.Sender, ISenderListener
    {
        /// <summary>
        /// These share the sender's Buffer, so their offsets refer to the bytes that are sent.
        /// </summary>
        public readonly UpgradeBuildingCommandMessageModel UpgradeBuildingCommandMessageModel;
        public readonly MessageModel MessageModel;
        public readonly LoginRequestMessageModel LoginRequestMessageModel;
        public readonly CommandMessageModel CommandMessageModel;

        public Sender() : base(false)
        {
            UpgradeBuildingCommandMessageModel = new UpgradeBuildingCommandMessageModel(Buffer);
            MessageModel = new MessageModel(Buffer);
            LoginRequestMessageModel = new LoginRequestMessageModel(Buffer);
            CommandMessageModel = new CommandMessageModel(Buffer);
        }

        public Sender(Buffer buffer) : base(buffer, false)
        {
            UpgradeBuildingCommandMessageModel = new UpgradeBuildingCommandMessageModel(Buffer);
            MessageModel = new MessageModel(Buffer);
            LoginRequestMessageModel = new LoginRequestMessageModel(Buffer);
            CommandMessageModel = new CommandMessageModel(Buffer);
        }

        #region Send methods

        /// <summary>
        /// The sender is its own listener unless SendListener is given another one.
        /// </summary>
        public long Send(object obj) { return SendListener(this, obj); }
        public long SendListener(ISenderListener listener, object obj)
        {
            // An object is sent only if its runtime type matches and its FBEType equals that
            // type's constant; anything else, including null, returns 0 and nothing is written.
            if (obj is global::dot.UpgradeBuildingCommandMessage upgradeBuildingCommandMessage && (upgradeBuildingCommandMessage.FBEType == global::dot.UpgradeBuildingCommandMessage.FBETypeConst))
                return SendListener(listener, upgradeBuildingCommandMessage);
            else if (obj is global::dot.Message message && (message.FBEType == global::dot.Message.FBETypeConst))
                return SendListener(listener, message);
            else if (obj is global::dot.LoginRequestMessage loginRequestMessage && (loginRequestMessage.FBEType == global::dot.LoginRequestMessage.FBETypeConst))
                return SendListener(listener, loginRequestMessage);
            else if (obj is global::dot.CommandMessage commandMessage && (commandMessage.FBEType == global::dot.CommandMessage.FBETypeConst))
                return SendListener(listener, commandMessage);
            return 0;
        }

        public long Send(global::dot.UpgradeBuildingCommandMessage value) { return SendListener(this, value); }
        public long SendListener(ISenderListener listener, global::dot.UpgradeBuildingCommandMessage value)
        {
            long fbeSize = UpgradeBuildingCommandMessageModel.Serialize(value);
            System.Diagnostics.Debug.Assert((fbeSize > 0), "dot.UpgradeBuildingCommandMessage serialization failed!");
            // Verify reads the message back from the buffer; as a Debug.Assert it runs only in
            // debug builds.
            System.Diagnostics.Debug.Assert((UpgradeBuildingCommandMessageModel.Verify()), "dot.UpgradeBuildingCommandMessage validation failed!");

            // Logging happens after serialization, so a logged value has already been written to
            // the buffer.
            if (Logging)
            {
                listener.OnSendLog(value.ToString());
            }
            // SendSerialized receives only the size; the bytes themselves are the ones just
            // written to the shared Buffer.
            return SendSerialized(listener, fbeSize);
        }

        public long Send(global::dot.Message value) { return SendListener(this, value); }
        public long SendListener(ISenderListener listener, global::dot.Message value)
        {
            long fbeSize = MessageModel.Serialize(value);
            System.Diagnostics.Debug.Assert((fbeSize > 0), "dot.Message serialization failed!");
            System.Diagnostics.Debug.Assert((MessageModel.Verify()), "dot.Message validation failed!");

            if (Logging)
            {
                listener.OnSendLog(value.ToString());
            }
            return SendSerialized(listener, fbeSize);
        }

        public long Send(global::dot.LoginRequestMessage value) { return SendListener(this, value); }
        public long SendListener(ISenderListener listener, global::dot.LoginRequestMessage value)
        {
            // Serialize reserves a 4-byte size prefix plus the 4-byte struct pointer, lets the
            // field model allocate and fill the body, then writes the total byte count into the
            // prefix and returns it.
            long fbeSize = LoginRequestMessageModel.Serialize(value);
            System.Diagnostics.Debug.Assert((fbeSize > 0), "dot.LoginRequestMessage serialization failed!");
            System.Diagnostics.Debug.Assert((LoginRequestMessageModel.Verify()), "dot.LoginRequestMessage validation failed!");

            if (Logging)
            {
                listener.OnSendLog(value.ToString());
            }
            return SendSerialized(listener, fbeSize);
        }

        public long Send(global::dot.CommandMessage value) { return SendListener(this, value); }
        public long SendListener(ISenderListener listener, global::dot.CommandMessage value)
        {
            long fbeSize = CommandMessageModel.Serialize(value);
            System.Diagnostics.Debug.Assert((fbeSize > 0), "dot.CommandMessage serialization failed!");
            System.Diagnostics.Debug.Assert((CommandMessageModel.Verify()), "dot.CommandMessage validation failed!");

            if (Logging)
            {
                listener.OnSendLog(value.ToString());
            }
            return SendSerialized(listener, fbeSize);
        }
        #endregion
    }
}
