/*
 * Wires a sender whose transport callback feeds each outgoing buffer straight into a receiver and
 * a client, so one program plays both ends. The receiver reports messages through listener
 * overloads, and the client reports them through events.
 */
using System;
using dot;

// Sends three messages through a Sender into a Receiver and a Client, and prints what each gets
var receiver = new PrintingReceiver();
var client = new FBE.dot.Client();
// Handlers are attached before any Send, because a handler added later would miss messages raised
// earlier.
client.ReceivedNotify_LoginRequestMessage += value => Console.WriteLine("Client got " + value);
client.ReceivedNotify_UpgradeBuildingCommandMessage += value => Console.WriteLine("Client got " + value);
client.ReceivedNotify_CommandMessage += value => Console.WriteLine("Client got " + value);

var sender = new ForwardingSender(receiver, client);
sender.Send(new LoginRequestMessage(Message.Default, 1, "secret"));
sender.Send(new UpgradeBuildingCommandMessage(CommandMessage.Default, 42));
sender.Send(CommandMessage.Default);

// Sender whose transport hands the bytes to a receiver and a client
class ForwardingSender : FBE.dot.Sender, FBE.ISenderListener
{
    private readonly FBE.Receiver _receiver;
    private readonly FBE.Client _client;

    public ForwardingSender(FBE.Receiver receiver, FBE.Client client) { _receiver = receiver; _client = client; }

    /// <summary>
    /// Passes the same buffer, offset and size to both ends, receiver first, then returns size as
    /// the count handled.
    /// </summary>
    public long OnSend(byte[] buffer, long offset, long size)
    {
        _receiver.Receive(buffer, offset, size);
        _client.Receive(buffer, offset, size);
        return size;
    }
}

/// <summary>
/// Has one OnReceive overload per message type, each printing the value.
/// </summary>
class PrintingReceiver : FBE.dot.Receiver, FBE.dot.IReceiverListener
{
    public void OnReceive(LoginRequestMessage value) { Console.WriteLine("Receiver got " + value); }
    public void OnReceive(UpgradeBuildingCommandMessage value) { Console.WriteLine("Receiver got " + value); }
    public void OnReceive(CommandMessage value) { Console.WriteLine("Receiver got " + value); }
}
