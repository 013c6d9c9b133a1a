/*
 * Pairs an outgoing request with the TaskCompletionSource that will deliver its NorroZaResponse,
 * so whoever holds the pending requests can complete the matching waiter.
 */
using System.Threading.Tasks;

namespace NorroZa.Mqtt.Common.MessageControllers.Models;

public class RequestWaitingForReply
{
    public MqttRequestWithRequestInfo RequestWithRequestInfo { get; }
    public TaskCompletionSource<NorroZaResponse> MqttResponseTaskCompletionSource { get; }

    public RequestWaitingForReply(MqttRequestWithRequestInfo requestWithRequestInfo, TaskCompletionSource<NorroZaResponse> taskCompletionSource)
    {
        RequestWithRequestInfo = requestWithRequestInfo;
        MqttResponseTaskCompletionSource = taskCompletionSource;
    }
}
