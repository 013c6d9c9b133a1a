/*
 * Wraps a request socket connected to one responder endpoint at construction. Request sends the
 * message and blocks until the reply arrives, so sends and receives on this socket must strictly
 * alternate. Dispose disconnects from the endpoint before releasing the socket.
 */
using NetMQ;
using NetMQ.Sockets;

namespace Telvedor.Common.NetMq;

public class NetMqRequester : IDisposable
{
    private readonly string _responderEndpoint;
    private readonly RequestSocket _requestSocket;
    
    public NetMqRequester(string responderEndpoint)
    {
        _responderEndpoint = responderEndpoint;
        _requestSocket = new RequestSocket();
        _requestSocket.Connect(responderEndpoint);
    }
    
    public NetMQMessage Request(NetMQMessage request, int expectedFrameCount)
    {
        _requestSocket.SendMultipartMessage(request);
        return _requestSocket.ReceiveMultipartMessage(expectedFrameCount);
    }

    public void Dispose()
    {
        _requestSocket.Disconnect(_responderEndpoint);
        _requestSocket.Dispose();
    }
}
