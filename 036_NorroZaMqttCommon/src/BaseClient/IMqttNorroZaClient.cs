using System.Threading.Tasks;
using NorroZa.Common.Interfaces;
using NorroZa.Common.Models;
using NorroZa.Mqtt.Common.MessageControllers.Models;

namespace NorroZa.Mqtt.Common.BaseClient;

/// <summary>
/// Represents an MQTT client with support for advanced messaging features, such as request tracking
/// and non-blocking requests.
/// </summary>
public interface IMqttNorroZaClient : INorroZaClient
{
    /// <summary>
    /// Publishes a message to a specified MQTT topic and adds the associated request information
    /// to the tracking mechanism for response handling.
    /// </summary>
    /// <param name="topic">The MQTT topic to which the message will be published.</param>
    /// <param name="requestWithRequestInfo">The MQTT request message augmented with tracking information.</param>
    /// <param name="qualityOfServiceLevel">The quality of service level to be applied when publishing the request.</param>
    /// <returns>
    /// A task that represents the asynchronous operation of publishing the request and waiting
    /// for a corresponding response, encapsulated in nested tasks.
    /// </returns>
    Task<Task<NorroZaResponse>> PublishAndAddRequest(
        string topic,
        MqttRequestWithRequestInfo requestWithRequestInfo,
        QualityOfServiceLevel qualityOfServiceLevel);

    /// <summary>
    /// Removes the tracking information of a specified MQTT request from the request map. Useful for
    /// handling non-blocking requests where no response is expected or for cleaning up state in
    /// case of aborted operations.
    /// </summary>
    /// <param name="requestWithRequestInfo">The MQTT request with tracking information to be removed.</param>
    void RemoveRequest(MqttRequestWithRequestInfo requestWithRequestInfo);
}
