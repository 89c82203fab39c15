/*
 * Routes a received message by its type number to the matching model without deserializing it, so
 * a listener can read fields straight from the received bytes. For each known type,
 * OnReceiveListener attaches that type's model to the bytes at the given offset, checks it in
 * debug builds, shifts into the struct body with GetBegin, calls the listener's OnProxy overload,
 * then undoes the shift with GetEnd. Unknown types and unreadable struct pointers return false.
 */
using System;

namespace FBE.dot
{
    /// <summary>
    /// Fast Binary Encoding proxy interface
    /// </summary>
    public interface IProxyListener : FBE.IReceiverListener
    {
        /// <summary>
        /// Empty default bodies let a listener implement only the overloads for the message types
        /// it handles.
        /// </summary>
        void OnProxy(UpgradeBuildingCommandMessageModel model, long type, byte[] buffer, long offset, long size) {}
        void OnProxy(MessageModel model, long type, byte[] buffer, long offset, long size) {}
        void OnProxy(LoginRequestMessageModel model, long type, byte[] buffer, long offset, long size) {}
        void OnProxy(CommandMessageModel model, long type, byte[] buffer, long offset, long size) {}
    }

    /// <summary>
    /// Fast Binary Encoding proxy
    /// </summary>
    public class Proxy : FBE.Receiver, IProxyListener
    {
        /// <summary>
        /// One model per message type, reused for every received message; each is later pointed at
        /// the received bytes by Attach.
        /// </summary>
        private readonly UpgradeBuildingCommandMessageModel UpgradeBuildingCommandMessageModel;
        private readonly MessageModel MessageModel;
        private readonly LoginRequestMessageModel LoginRequestMessageModel;
        private readonly CommandMessageModel CommandMessageModel;

        public Proxy() : base(false)
        {
            UpgradeBuildingCommandMessageModel = new UpgradeBuildingCommandMessageModel();
            MessageModel = new MessageModel();
            LoginRequestMessageModel = new LoginRequestMessageModel();
            CommandMessageModel = new CommandMessageModel();
        }

        public Proxy(Buffer buffer) : base(buffer, false)
        {
            UpgradeBuildingCommandMessageModel = new UpgradeBuildingCommandMessageModel();
            MessageModel = new MessageModel();
            LoginRequestMessageModel = new LoginRequestMessageModel();
            CommandMessageModel = new CommandMessageModel();
        }

        /// <summary>
        /// Passing this makes the proxy its own listener; OnReceiveListener can also be called with
        /// a different listener.
        /// </summary>
        internal override bool OnReceive(long type, byte[] buffer, long offset, long size) { return OnReceiveListener(this, type, buffer, offset, size); }
        internal bool OnReceiveListener(IProxyListener listener, long type, byte[] buffer, long offset, long size)
        {
            // Deserialize the UpgradeBuildingCommandMessage
            if ((type == global::dot.UpgradeBuildingCommandMessage.FBETypeConst))
            {
                UpgradeBuildingCommandMessageModel.Attach(buffer, offset);
                System.Diagnostics.Debug.Assert((UpgradeBuildingCommandMessageModel.Verify()), "dot.UpgradeBuildingCommandMessage validation failed!");
                // GetBegin leaves the model's buffer shifted to the struct body, which is the
                // state the listener sees; 0 means the pointer or header is out of range.
                long fbeBegin = UpgradeBuildingCommandMessageModel.model.GetBegin();
                if (fbeBegin == 0)
                    return false;
                // The model is positioned inside the received bytes only for the length of this
                // call, since GetEnd restores the shift right after.
                listener.OnProxy(UpgradeBuildingCommandMessageModel, type, buffer, offset, size);
                UpgradeBuildingCommandMessageModel.model.GetEnd(fbeBegin);
                return true;
            }
            // Deserialize the Message
            else if ((type == global::dot.Message.FBETypeConst))
            {
                MessageModel.Attach(buffer, offset);
                System.Diagnostics.Debug.Assert((MessageModel.Verify()), "dot.Message validation failed!");
                long fbeBegin = MessageModel.model.GetBegin();
                if (fbeBegin == 0)
                    return false;
                listener.OnProxy(MessageModel, type, buffer, offset, size);
                MessageModel.model.GetEnd(fbeBegin);
                return true;
            }
            // Deserialize the LoginRequestMessage
            else if ((type == global::dot.LoginRequestMessage.FBETypeConst))
            {
                LoginRequestMessageModel.Attach(buffer, offset);
                System.Diagnostics.Debug.Assert((LoginRequestMessageModel.Verify()), "dot.LoginRequestMessage validation failed!");
                long fbeBegin = LoginRequestMessageModel.model.GetBegin();
                if (fbeBegin == 0)
                    return false;
                listener.OnProxy(LoginRequestMessageModel, type, buffer, offset, size);
                LoginRequestMessageModel.model.GetEnd(fbeBegin);
                return true;
            }
            // Deserialize the CommandMessage
            else if ((type == global::dot.CommandMessage.FBETypeConst))
            {
                CommandMessageModel.Attach(buffer, offset);
                System.Diagnostics.Debug.Assert((CommandMessageModel.Verify()), "dot.CommandMessage validation failed!");
                long fbeBegin = CommandMessageModel.model.GetBegin();
                if (fbeBegin == 0)
                    return false;
                listener.OnProxy(CommandMessageModel, type, buffer, offset, size);
                CommandMessageModel.model.GetEnd(fbeBegin);
                return true;
            }
            // Type numbers not listed above are not handled here and report false to the caller.
            return false;
        }
    }
}
