/*
 * Serves request-reply traffic. The constructor creates the socket, StartCommunication binds it
 * and runs a poller on a background thread, and each received message goes to the handler, whose
 * result is sent back as the reply. StopCommunication needs a prior start, because the poller is
 * created there.
 */
using NetMQ;
using NetMQ.Sockets;

namespace Telvedor.Common.NetMq;

public class NetMqResponder : IDisposable
{
    private readonly string _replierEndpoint;
    private readonly Func<NetMQMessage, NetMQMessage> _requestHandler;
    
    private readonly ResponseSocket _responder;
    private NetMQPoller _messagePoller;
    
    public NetMqResponder(string replierEndpoint, Func<NetMQMessage, NetMQMessage> requestHandler)
    {
        _replierEndpoint = replierEndpoint;
        _requestHandler = requestHandler;
        _responder = new ResponseSocket();
        _responder.Options.DisableTimeWait = true;
    }

    public void StartCommunication()
    {
        _responder.Bind(_replierEndpoint);
        _messagePoller = new NetMQPoller { _responder };
        _responder.ReceiveReady += (_, e) =>
        {
            NetMQMessage? message = null;
            if (!e.Socket.TryReceiveMultipartMessage(ref message)) return;
            var response = _requestHandler.Invoke(message);
            // A response socket must reply before it can receive again; TrySendMultipartMessage
            // does not block, and its result is not checked.
            _responder.TrySendMultipartMessage(response);
        };
        _messagePoller.RunAsync();
    }
    
    public void StopCommunication()
    {
        if (_messagePoller.IsRunning) _messagePoller.Stop();
        _responder.Close();
    }
    
    public void Dispose()
    {
        _responder?.Dispose();
        _messagePoller?.Dispose();
    }
}
