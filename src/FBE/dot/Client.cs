/*
 * Typed client for four message types: it serializes outgoing values into a shared send buffer,
 * and turns incoming typed frames back into values that are raised as events. Each message type
 * has a sender model built over the base class's SendBuffer, plus a receiver model and a cached
 * receiver value used while decoding. Outgoing calls go from Send to SendListener, which
 * serializes the value, optionally logs it through the listener and passes the byte count to
 * SendSerialized. Incoming frames arrive through the overridden OnReceive(type, buffer, offset,
 * size). It picks a receiver model by type constant, deserializes the frame, optionally logs it
 * and calls the typed OnReceive overload on the listener. That overload runs the response, reject
 * and notify handlers in turn, and because the first two always return false, all three events
 * fire for every received value.
 */
using System;
using System.Diagnostics;

// Fast Binary Encoding DoT client C# wrapper

namespace FBE {
namespace dot {

// Fast Binary Encoding DoT client listener
public interface IClientListener : IReceiverListener, ISenderListener, FBE.IClientListener
{
}

// Fast Binary Encoding DoT client
public class Client : FBE.Client, IClientListener
{
    #region Client models

    // Sender models accessors
    public readonly UpgradeBuildingCommandMessageModel UpgradeBuildingCommandMessageSenderModel;
    /// <summary>
    /// All four sender models wrap the same SendBuffer, so only one serialized value sits in it at
    /// a time. Serializing another value before SendSerialized has taken the bytes would overwrite
    /// the pending one.
    /// </summary>
    public readonly MessageModel MessageSenderModel;
    public readonly LoginRequestMessageModel LoginRequestMessageSenderModel;
    public readonly CommandMessageModel CommandMessageSenderModel;

    // Receiver values accessors
    private global::dot.UpgradeBuildingCommandMessage UpgradeBuildingCommandMessageReceiverValue;
    /// <summary>
    /// These hold the most recently deserialized value of each type. Each one is reused and
    /// overwritten by every later frame of that type.
    /// </summary>
    private global::dot.Message MessageReceiverValue;
    private global::dot.LoginRequestMessage LoginRequestMessageReceiverValue;
    private global::dot.CommandMessage CommandMessageReceiverValue;

    // Receiver models accessors
    private readonly UpgradeBuildingCommandMessageModel UpgradeBuildingCommandMessageReceiverModel;
    /// <summary>
    /// Receiver models are created without a buffer and are attached to the incoming bytes only
    /// when a frame of their type arrives.
    /// </summary>
    private readonly MessageModel MessageReceiverModel;
    private readonly LoginRequestMessageModel LoginRequestMessageReceiverModel;
    private readonly CommandMessageModel CommandMessageReceiverModel;

    /// <summary>
    /// Builds every sender model over the base class's SendBuffer once the base constructor has
    /// run. Receiver values start at each type's Default, so they hold a value before the first
    /// frame arrives.
    /// </summary>
    public Client() : base(false)
    {
        UpgradeBuildingCommandMessageSenderModel = new UpgradeBuildingCommandMessageModel(SendBuffer);
        UpgradeBuildingCommandMessageReceiverValue = global::dot.UpgradeBuildingCommandMessage.Default;
        UpgradeBuildingCommandMessageReceiverModel = new UpgradeBuildingCommandMessageModel();
        MessageSenderModel = new MessageModel(SendBuffer);
        MessageReceiverValue = global::dot.Message.Default;
        MessageReceiverModel = new MessageModel();
        LoginRequestMessageSenderModel = new LoginRequestMessageModel(SendBuffer);
        LoginRequestMessageReceiverValue = global::dot.LoginRequestMessage.Default;
        LoginRequestMessageReceiverModel = new LoginRequestMessageModel();
        CommandMessageSenderModel = new CommandMessageModel(SendBuffer);
        CommandMessageReceiverValue = global::dot.CommandMessage.Default;
        CommandMessageReceiverModel = new CommandMessageModel();
    }

    /// <summary>
    /// Same setup as the parameterless constructor, but the base class is built with the caller's
    /// send and receive buffers. The sender models then wrap the SendBuffer that the base class
    /// exposes.
    /// </summary>
    public Client(Buffer sendBuffer, Buffer receiveBuffer) : base(sendBuffer, receiveBuffer, false)
    {
        UpgradeBuildingCommandMessageSenderModel = new UpgradeBuildingCommandMessageModel(SendBuffer);
        UpgradeBuildingCommandMessageReceiverValue = global::dot.UpgradeBuildingCommandMessage.Default;
        UpgradeBuildingCommandMessageReceiverModel = new UpgradeBuildingCommandMessageModel();
        MessageSenderModel = new MessageModel(SendBuffer);
        MessageReceiverValue = global::dot.Message.Default;
        MessageReceiverModel = new MessageModel();
        LoginRequestMessageSenderModel = new LoginRequestMessageModel(SendBuffer);
        LoginRequestMessageReceiverValue = global::dot.LoginRequestMessage.Default;
        LoginRequestMessageReceiverModel = new LoginRequestMessageModel();
        CommandMessageSenderModel = new CommandMessageModel(SendBuffer);
        CommandMessageReceiverValue = global::dot.CommandMessage.Default;
        CommandMessageReceiverModel = new CommandMessageModel();
    }

    #endregion

    #region Send value methods

    /// <summary>
    /// Uses this client as the listener, so send logging and the actual send go through this
    /// instance.
    /// </summary>
    public long Send(object obj) { return SendListener(this, obj); }

    public long SendListener(IClientListener listener, object obj)
    {
        // The first case whose type matches the runtime object is taken. Its FBEType must also
        // equal that type's constant, or the break skips all later cases and 0 is returned. The
        // call inside each case has a typed argument, so it binds to the typed overload and does
        // not recurse into this one.
        switch (obj)
        {
            // Example: an UpgradeBuildingCommandMessage whose FBEType differs from
            // UpgradeBuildingCommandMessage.FBETypeConst breaks here and returns 0 without
            // serializing anything.
            case global::dot.UpgradeBuildingCommandMessage upgradeBuildingCommandMessage: if (upgradeBuildingCommandMessage.FBEType == global::dot.UpgradeBuildingCommandMessage.FBETypeConst) return SendListener(listener, upgradeBuildingCommandMessage);break;
            case global::dot.Message message: if (message.FBEType == global::dot.Message.FBETypeConst) return SendListener(listener, message);break;
            case global::dot.LoginRequestMessage loginRequestMessage: if (loginRequestMessage.FBEType == global::dot.LoginRequestMessage.FBETypeConst) return SendListener(listener, loginRequestMessage);break;
            case global::dot.CommandMessage commandMessage: if (commandMessage.FBEType == global::dot.CommandMessage.FBETypeConst) return SendListener(listener, commandMessage);break;
        }
        // Reached for an object of none of the four types, or one whose FBEType did not match its
        // case. 0 means nothing was serialized or sent.
        return 0;
    }

        /// <summary>
        /// Convenience overload that sends with this client as the listener.
        /// </summary>
        public long Send(global::dot.UpgradeBuildingCommandMessage value)
        {
            return SendListener(this, value);
        }

        /// <summary>
        /// The listener receives the log callback and is passed on to SendSerialized, so a caller
        /// can send through another listener while still using this client's buffer and models.
        /// </summary>
        public long SendListener(IClientListener listener, global::dot.UpgradeBuildingCommandMessage value)
        {
            // Serialize writes the value into the shared send buffer and returns the number of
            // bytes written. That count is what SendSerialized later sends.
            var size = UpgradeBuildingCommandMessageSenderModel.Serialize(value);
            // Both asserts are Debug.Assert, so they run only in debug builds. In release builds
            // nothing here checks size or Verify before sending.
            Debug.Assert((size > 0), "dot.UpgradeBuildingCommandMessage serialization failed!");
            Debug.Assert(UpgradeBuildingCommandMessageSenderModel.Verify(), "dot.UpgradeBuildingCommandMessage validation failed!");

            // ToString is only called when logging is on, so the string is not built otherwise.
            if (Logging)
            {
                listener.OnSendLog(value.ToString());
            }

            // Send the serialized value
            return SendSerialized(listener, size);
        }
        /// <summary>
        /// Same steps as the UpgradeBuildingCommandMessage overloads, using MessageSenderModel.
        /// </summary>
        public long Send(global::dot.Message value)
        {
            return SendListener(this, value);
        }

        public long SendListener(IClientListener listener, global::dot.Message value)
        {
            var size = MessageSenderModel.Serialize(value);
            Debug.Assert((size > 0), "dot.Message serialization failed!");
            Debug.Assert(MessageSenderModel.Verify(), "dot.Message validation failed!");

            if (Logging)
            {
                listener.OnSendLog(value.ToString());
            }

            // Send the serialized value
            return SendSerialized(listener, size);
        }
        /// <summary>
        /// Same steps as above, using LoginRequestMessageSenderModel.
        /// </summary>
        public long Send(global::dot.LoginRequestMessage value)
        {
            return SendListener(this, value);
        }

        public long SendListener(IClientListener listener, global::dot.LoginRequestMessage value)
        {
            var size = LoginRequestMessageSenderModel.Serialize(value);
            Debug.Assert((size > 0), "dot.LoginRequestMessage serialization failed!");
            Debug.Assert(LoginRequestMessageSenderModel.Verify(), "dot.LoginRequestMessage validation failed!");

            if (Logging)
            {
                listener.OnSendLog(value.ToString());
            }

            // Send the serialized value
            return SendSerialized(listener, size);
        }
        /// <summary>
        /// Same steps as above, using CommandMessageSenderModel.
        /// </summary>
        public long Send(global::dot.CommandMessage value)
        {
            return SendListener(this, value);
        }

        public long SendListener(IClientListener listener, global::dot.CommandMessage value)
        {
            var size = CommandMessageSenderModel.Serialize(value);
            Debug.Assert((size > 0), "dot.CommandMessage serialization failed!");
            Debug.Assert(CommandMessageSenderModel.Verify(), "dot.CommandMessage validation failed!");

            if (Logging)
            {
                listener.OnSendLog(value.ToString());
            }

            // Send the serialized value
            return SendSerialized(listener, size);
        }

    #endregion

    #region Receive value handlers

    /// <summary>
    /// Each message type has a response, a reject and a notify event. Every event starts with an
    /// empty lambda as its subscriber, so raising it with no user handlers does nothing instead of
    /// failing.
    /// </summary>
    public delegate void ReceiveResponseHandler_UpgradeBuildingCommandMessage(global::dot.UpgradeBuildingCommandMessage response);
    public event ReceiveResponseHandler_UpgradeBuildingCommandMessage ReceivedResponse_UpgradeBuildingCommandMessage = response => { };
    public delegate void ReceiveResponseHandler_Message(global::dot.Message response);
    public event ReceiveResponseHandler_Message ReceivedResponse_Message = response => { };
    public delegate void ReceiveResponseHandler_LoginRequestMessage(global::dot.LoginRequestMessage response);
    public event ReceiveResponseHandler_LoginRequestMessage ReceivedResponse_LoginRequestMessage = response => { };
    public delegate void ReceiveResponseHandler_CommandMessage(global::dot.CommandMessage response);
    public event ReceiveResponseHandler_CommandMessage ReceivedResponse_CommandMessage = response => { };

    public delegate void ReceiveRejectHandler_UpgradeBuildingCommandMessage(global::dot.UpgradeBuildingCommandMessage reject);
    public event ReceiveRejectHandler_UpgradeBuildingCommandMessage ReceivedReject_UpgradeBuildingCommandMessage = reject => { };
    public delegate void ReceiveRejectHandler_Message(global::dot.Message reject);
    public event ReceiveRejectHandler_Message ReceivedReject_Message = reject => { };
    public delegate void ReceiveRejectHandler_LoginRequestMessage(global::dot.LoginRequestMessage reject);
    public event ReceiveRejectHandler_LoginRequestMessage ReceivedReject_LoginRequestMessage = reject => { };
    public delegate void ReceiveRejectHandler_CommandMessage(global::dot.CommandMessage reject);
    public event ReceiveRejectHandler_CommandMessage ReceivedReject_CommandMessage = reject => { };

    public delegate void ReceiveNotifyHandler_UpgradeBuildingCommandMessage(global::dot.UpgradeBuildingCommandMessage notify);
    public event ReceiveNotifyHandler_UpgradeBuildingCommandMessage ReceivedNotify_UpgradeBuildingCommandMessage = notify => { };
    public delegate void ReceiveNotifyHandler_Message(global::dot.Message notify);
    public event ReceiveNotifyHandler_Message ReceivedNotify_Message = notify => { };
    public delegate void ReceiveNotifyHandler_LoginRequestMessage(global::dot.LoginRequestMessage notify);
    public event ReceiveNotifyHandler_LoginRequestMessage ReceivedNotify_LoginRequestMessage = notify => { };
    public delegate void ReceiveNotifyHandler_CommandMessage(global::dot.CommandMessage notify);
    public event ReceiveNotifyHandler_CommandMessage ReceivedNotify_CommandMessage = notify => { };

    /// <summary>
    /// Raises the response event, then returns false so OnReceive goes on to the reject step.
    /// Returning true here would end the chain after this handler.
    /// </summary>
    public bool OnReceiveResponse(global::dot.UpgradeBuildingCommandMessage response)
        {
            // Call receive response handler
            ReceivedResponse_UpgradeBuildingCommandMessage?.Invoke(response);

            // Hard-coded false: the response event never claims the value.
            return false;
        }
        public bool OnReceiveResponse(global::dot.Message response)
        {
            // Call receive response handler
            ReceivedResponse_Message?.Invoke(response);

            return false;
        }
        public bool OnReceiveResponse(global::dot.LoginRequestMessage response)
        {
            // Call receive response handler
            ReceivedResponse_LoginRequestMessage?.Invoke(response);

            return false;
        }
        public bool OnReceiveResponse(global::dot.CommandMessage response)
        {
            // Call receive response handler
            ReceivedResponse_CommandMessage?.Invoke(response);

            return false;
        }

        /// <summary>
        /// Returns false for the same reason, so the notify step always follows the reject event.
        /// </summary>
        public bool OnReceiveReject(global::dot.UpgradeBuildingCommandMessage reject)
        {
            // Call receive reject handler
            ReceivedReject_UpgradeBuildingCommandMessage?.Invoke(reject);

            return false;
        }
        public bool OnReceiveReject(global::dot.Message reject)
        {
            // Call receive reject handler
            ReceivedReject_Message?.Invoke(reject);

            return false;
        }
        public bool OnReceiveReject(global::dot.LoginRequestMessage reject)
        {
            // Call receive reject handler
            ReceivedReject_LoginRequestMessage?.Invoke(reject);

            return false;
        }
        public bool OnReceiveReject(global::dot.CommandMessage reject)
        {
            // Call receive reject handler
            ReceivedReject_CommandMessage?.Invoke(reject);

            return false;
        }

        /// <summary>
        /// Last step of the OnReceive chain. It has no return value because nothing follows it.
        /// </summary>
        public void OnReceiveNotify(global::dot.UpgradeBuildingCommandMessage notify)
        {
            // Call receive notify handler
            ReceivedNotify_UpgradeBuildingCommandMessage?.Invoke(notify);
        }
        public void OnReceiveNotify(global::dot.Message notify)
        {
            // Call receive notify handler
            ReceivedNotify_Message?.Invoke(notify);
        }
        public void OnReceiveNotify(global::dot.LoginRequestMessage notify)
        {
            // Call receive notify handler
            ReceivedNotify_LoginRequestMessage?.Invoke(notify);
        }
        public void OnReceiveNotify(global::dot.CommandMessage notify)
        {
            // Call receive notify handler
            ReceivedNotify_CommandMessage?.Invoke(notify);
        }

        /// <summary>
        /// Each step runs only when the one before returned false. With the handlers above, a
        /// received UpgradeBuildingCommandMessage raises
        /// ReceivedResponse_UpgradeBuildingCommandMessage, then
        /// ReceivedReject_UpgradeBuildingCommandMessage, then
        /// ReceivedNotify_UpgradeBuildingCommandMessage, once each and in that order.
        /// </summary>
        public void OnReceive(global::dot.UpgradeBuildingCommandMessage value)
        {
            if (!OnReceiveResponse(value))
                if (!OnReceiveReject(value))
                    OnReceiveNotify(value);
        }
        /// <summary>
        /// Same chain for Message values.
        /// </summary>
        public void OnReceive(global::dot.Message value)
        {
            if (!OnReceiveResponse(value))
                if (!OnReceiveReject(value))
                    OnReceiveNotify(value);
        }
        /// <summary>
        /// Same chain for LoginRequestMessage values.
        /// </summary>
        public void OnReceive(global::dot.LoginRequestMessage value)
        {
            if (!OnReceiveResponse(value))
                if (!OnReceiveReject(value))
                    OnReceiveNotify(value);
        }
        /// <summary>
        /// Same chain for CommandMessage values.
        /// </summary>
        public void OnReceive(global::dot.CommandMessage value)
        {
            if (!OnReceiveResponse(value))
                if (!OnReceiveReject(value))
                    OnReceiveNotify(value);
        }


    #endregion

    #region Client methods

    /// <summary>
    /// Adds nothing to the base reset, since this class holds no request bookkeeping of its own.
    /// </summary>
    internal override void ResetRequests()
    {
        base.ResetRequests();
    }

    /// <summary>
    /// Passes the given UTC time to the base watchdog unchanged.
    /// </summary>
    internal override void WatchdogRequests(DateTime utc)
    {
        base.WatchdogRequests(utc);
    }

    /// <summary>
    /// Override used for each incoming frame. It dispatches with this client as the listener and
    /// returns whether the type was recognized.
    /// </summary>
    internal override bool OnReceive(long type, byte[] buffer, long offset, long size)
    {
        return OnReceiveListener(this, type, buffer, offset, size);
    }

    /// <summary>
    /// The type constant selects the receiver model. The frame at offset in buffer is then decoded
    /// into that type's cached receiver field, logged if enabled and handed to the listener's typed
    /// OnReceive.
    /// </summary>
    internal bool OnReceiveListener(IClientListener listener, long type, byte[] buffer, long offset, long size)
    {
        switch (type)
        {
            case global::dot.UpgradeBuildingCommandMessage.FBETypeConst:
                // Attach points the model at the incoming bytes starting at offset. It must come
                // before Verify and Deserialize, which read from the attached position.
                UpgradeBuildingCommandMessageReceiverModel.Attach(buffer, offset);
                Debug.Assert(UpgradeBuildingCommandMessageReceiverModel.Verify(), "dot.UpgradeBuildingCommandMessage validation failed!");
                // Deserialize writes into the cached field through out, replacing the previous
                // value of this type. The returned size is only checked by the debug assert below.
                long sizeUpgradeBuildingCommandMessage = UpgradeBuildingCommandMessageReceiverModel.Deserialize(out UpgradeBuildingCommandMessageReceiverValue);
                Debug.Assert((sizeUpgradeBuildingCommandMessage > 0), "dot.UpgradeBuildingCommandMessage deserialization failed!");
                if (Logging)
                {
                    listener.OnReceiveLog(UpgradeBuildingCommandMessageReceiverValue.ToString());
                }
                // The listener's OnReceive runs the response, reject and notify chain, so it is
                // reached only after the value is fully decoded and logged.
                listener.OnReceive(UpgradeBuildingCommandMessageReceiverValue);
                return true;
            case global::dot.Message.FBETypeConst:
                MessageReceiverModel.Attach(buffer, offset);
                Debug.Assert(MessageReceiverModel.Verify(), "dot.Message validation failed!");
                long sizeMessage = MessageReceiverModel.Deserialize(out MessageReceiverValue);
                Debug.Assert((sizeMessage > 0), "dot.Message deserialization failed!");
                if (Logging)
                {
                    listener.OnReceiveLog(MessageReceiverValue.ToString());
                }
                listener.OnReceive(MessageReceiverValue);
                return true;
            case global::dot.LoginRequestMessage.FBETypeConst:
                LoginRequestMessageReceiverModel.Attach(buffer, offset);
                Debug.Assert(LoginRequestMessageReceiverModel.Verify(), "dot.LoginRequestMessage validation failed!");
                long sizeLoginRequestMessage = LoginRequestMessageReceiverModel.Deserialize(out LoginRequestMessageReceiverValue);
                Debug.Assert((sizeLoginRequestMessage > 0), "dot.LoginRequestMessage deserialization failed!");
                if (Logging)
                {
                    listener.OnReceiveLog(LoginRequestMessageReceiverValue.ToString());
                }
                listener.OnReceive(LoginRequestMessageReceiverValue);
                return true;
            case global::dot.CommandMessage.FBETypeConst:
                CommandMessageReceiverModel.Attach(buffer, offset);
                Debug.Assert(CommandMessageReceiverModel.Verify(), "dot.CommandMessage validation failed!");
                long sizeCommandMessage = CommandMessageReceiverModel.Deserialize(out CommandMessageReceiverValue);
                Debug.Assert((sizeCommandMessage > 0), "dot.CommandMessage deserialization failed!");
                if (Logging)
                {
                    listener.OnReceiveLog(CommandMessageReceiverValue.ToString());
                }
                listener.OnReceive(CommandMessageReceiverValue);
                return true;
        }

        // Unknown type: nothing is attached or deserialized, every cached value stays as it was,
        // and false tells the caller the frame was not handled.
        return false;
    }

    #endregion
}
}
}
