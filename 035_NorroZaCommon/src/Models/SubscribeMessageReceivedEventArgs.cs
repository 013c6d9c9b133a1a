/*
 * Event data for a received message, holding the topic and raw payload bytes and offering a UTF-8
 * text view of the payload.
 */
using System.Text;

namespace NorroZa.Common.Models;

public class SubscribeMessageReceivedEventArgs : EventArgs
{
    public string Topic { get; }
    
    /// <summary>
    /// Decoded again on every read, never cached; a null byte array gives null and an empty one
    /// gives an empty string.
    /// </summary>
    public string Payload => ConvertByteToUtf8String();

    public byte[] PayloadAsByteArray { get; }

    public SubscribeMessageReceivedEventArgs(string topic, byte[] payloadAsByteArray)
    {
        Topic = topic;
        PayloadAsByteArray = payloadAsByteArray;
    }
    
    private string ConvertByteToUtf8String()
    {
        if (PayloadAsByteArray == null) return null;
        if (PayloadAsByteArray.Length == 0) return string.Empty;
        
        return Encoding.UTF8.GetString(PayloadAsByteArray);
    }
}
