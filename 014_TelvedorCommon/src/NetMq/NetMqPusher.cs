/*
 * Sends one multipart message per Publish call over a fresh PushSocket that is opened on the
 * endpoint and disposed right after. A one-second linger gives queued frames that long to leave
 * before disposal, and any failure is logged as a warning instead of thrown.
 */
using NetMQ;
using NetMQ.Sockets;
using Serilog;

namespace Telvedor.Common.NetMq;

public class NetMqPusher
{
    private readonly string _publisherEndpoint;
    
    public NetMqPusher(string publisherEndpoint)
    {
        _publisherEndpoint = publisherEndpoint;
    }
    
    public void Publish(NetMQMessage message)
    {
        try
        {
            using var pusher = new PushSocket(_publisherEndpoint);
            pusher.Options.Linger = TimeSpan.FromSeconds(1);
            pusher.SendMultipartMessage(message);
        }
        catch (Exception ex)
        {
            Log.Warning(ex, "Failed to publish message");
        }
    }
}
