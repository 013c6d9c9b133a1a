/*
 * Sends a request over MQTT and waits for its reply. Each call gets a fresh correlation id and
 * carries this requester's reply topic. The client publishes the request and returns a task for
 * the reply, which is raced against a timeout. The pending request is removed in the finally block
 * whatever the outcome. Disposing unsubscribes the reply subscription.
 */
using System;
using System.Collections.Concurrent;
using System.Threading.Tasks;
using Serilog;
using NorroZa.Common.Interfaces;
using NorroZa.Common.Models;
using NorroZa.Mqtt.Common.BaseClient;
using NorroZa.Mqtt.Common.MessageControllers.Models;

namespace NorroZa.Mqtt.Common.MessageControllers;

public class MqttNorroZaRequester : INorroZaRequester
{
    private readonly IMqttNorroZaClient _internalNorroZaClient;
    private readonly string _replyTopic;
    private readonly IBravorioSubscription _replySubscription;

    internal MqttNorroZaRequester(IMqttNorroZaClient internalNorroZaClient, string replyTopic, IBravorioSubscription replySubscription)
    {
        _replyTopic = replyTopic;
        _internalNorroZaClient = internalNorroZaClient;
        _replySubscription = replySubscription;
    }
    
    /// <summary>
    /// If the reply arrives in time, the method returns its Response text; if the timeout elapses
    /// first, it throws TimeoutException. Any other exception is logged and turned into the string
    /// "InternalServerError". For example, a 5 s timeout with no reply throws after about 5 s.
    /// </summary>
    public async Task<string> Request(string topic, string serializedRequest, TimeSpan timeout, QualityOfServiceLevel qualityOfServiceLevel)
    {
        // build an mqtt request
        var correlationId = Guid.NewGuid().ToString();
        var mqttRequest = new MqttRequestWithRequestInfo(serializedRequest, _replyTopic, correlationId);

        try
        {
            // publish request message
            var responseTask = await _internalNorroZaClient.PublishAndAddRequest(topic, mqttRequest, qualityOfServiceLevel);

            // wait for other client to respond
            if (await Task.WhenAny(responseTask, Task.Delay(timeout)) == responseTask)
            {
                return responseTask.Result.Response;
            }
            else
            {
                throw new TimeoutException();
            }
        }
        catch (TimeoutException)
        {
            // Rethrown here so that the general handler below does not turn a timeout into the
            // error string.
            throw;
        }
        catch (Exception e)
        {
            Log.Error(e, "Request failed");
            return "InternalServerError";
        }
        finally
        {
            // don't need to wait for the reply anymore
            _internalNorroZaClient.RemoveRequest(mqttRequest);
        }
    }

    public void Dispose()
    {
        if (_replySubscription == null)
        {
            return;
        }

        // Blocks until the unsubscribe finishes; a requester created without a reply subscription
        // skips this step.
        _internalNorroZaClient.Unsubscribe(_replySubscription).GetAwaiter().GetResult();
    }
}
