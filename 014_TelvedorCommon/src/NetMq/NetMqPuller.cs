using NetMQ;
using NetMQ.Sockets;
using Serilog;

namespace Telvedor.Common.NetMq;

public class NetMqPuller
{
    private readonly string _pullerEndpoint;
    private readonly Action<NetMQMessage> _messageHandler;

    private PullSocket _pullSocket;
    private NetMQPoller _messagePoller;

    public NetMqPuller(string pullerEndpoint, Action<NetMQMessage> messageHandler)
    {
        _pullerEndpoint = pullerEndpoint;
        _messageHandler = messageHandler;
    }

    /// <summary>
    /// The endpoint string goes to the PullSocket constructor. If the address is taken, the error
    /// is logged and no poller runs; a later StopCommunication then has nothing to stop.
    /// </summary>
    public void StartCommunication()
    {
        try
        {
            _pullSocket = new PullSocket(_pullerEndpoint);
            _pullSocket.Options.DisableTimeWait = true;
            _messagePoller = new NetMQPoller { _pullSocket };
            // Handlers run on the poller thread, one message at a time.
            _pullSocket.ReceiveReady += (_, e) =>
            {
                NetMQMessage? message = null;
                if (!e.Socket.TryReceiveMultipartMessage(ref message)) return;
                _messageHandler.Invoke(message);
            };
            _messagePoller.RunAsync();
        }
        catch (AddressAlreadyInUseException)
        {
            Log.Error("NetMqPuller port already in use. This occurs when running multiple instances and it can be ignored");
        }
    }

    /// <summary>
    /// Stop waits for the poller to finish before the socket is closed.
    /// </summary>
    public void StopCommunication()
    {
        if (_messagePoller?.IsRunning == true) _messagePoller.Stop();
        _pullSocket?.Close();
    }

    public void Dispose()
    {
        _pullSocket?.Dispose();
        _messagePoller?.Dispose();
    }
}
