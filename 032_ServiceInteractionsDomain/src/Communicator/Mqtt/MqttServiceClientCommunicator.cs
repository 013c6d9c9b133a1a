/*
 * Client side of a scheme where one topic per library carries all of its objects, and the object
 * is named inside the JSON payload's "Name" field. The constructor starts a background
 * subscription covering every library's information topic for this service. ServiceMessageReceived
 * routes each message to a callback stored by Subscribe, matching first on topic prefix and then
 * on the payload Name. Requests overwrite the payload Name with the object name and go through the
 * messaging client's standard requester. Connected turns true on routed messages and replies, and
 * false on timeouts, while ConnectedToNetwork mirrors the messaging client.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using NorroZa.Common.Interfaces;
using NorroZa.Common.Models;
using Serilog;

namespace ServiceInteractions.Domain.Communicator.Mqtt;

public class MqttServiceClientCommunicator : IServiceClientCommunicator, IDisposable, IAsyncDisposable
{
   private const string DebugInfo = "MqttServiceClientCommunicator";
   private const int RequestTimeOutInMS = 5000;
   private readonly INorroZaClient _messagingClient;
   private readonly IPositioning _positioning;
   private readonly bool _isSingleton;
   /// <summary>
   /// Set by the constructor's background task once its subscribe call completes; null before that.
   /// </summary>
   private IBravorioSubscription? _messageSubscription;


   public bool Connected { get; private set; }
   public event EventHandler<bool>? ConnectivityChanged;
   public bool ConnectedToNetwork { get; private set; }
   public event EventHandler<bool>? ConnectionToNetworkStatusChanged;
   public string ServiceName { get; private set; }


   private DateTimeOffset _lastCommunicationFromServer = DateTimeOffset.MinValue;
   /// <summary>
   /// Each Subscribe call adds a new key instance, and keys compare by reference, so Add never
   /// collides even for repeated pairs.
   /// </summary>
   private readonly Dictionary<SubscriptionReference, Action<string>> _messageSubscribers = new();

   public MqttServiceClientCommunicator(INorroZaClient messagingClient, string serviceName, IPositioning positioning) {
      _messagingClient = messagingClient;
      ConnectedToNetwork = _messagingClient.Connected;
      _messagingClient.ConnectivityChanged += NorroZaClientConnectivityChanged;
      _positioning = positioning;
      ServiceName = serviceName;
      _isSingleton = string.IsNullOrEmpty(_positioning.GetPositionAppendix());
      // The + wildcard matches exactly one level, the library, e.g.
      // "serviceinteraction/information/pump/+/2" for appendix "2".
      var subscribeTopic = $"serviceinteraction/information/{serviceName.ToLower()}/+";
      if (!_isSingleton) {
         subscribeTopic += "/" + positioning.GetPositionAppendix();
      }
      Task.Run(async () => _messageSubscription = await _messagingClient.Subscribe(subscribeTopic, ServiceMessageReceived));
   }

   /// <summary>
   /// Repeats of the same state are ignored. A network loss drops Connected first, and a regained
   /// network leaves it false until the service is heard from.
   /// </summary>
   private void NorroZaClientConnectivityChanged(object? sender, bool e) {
      if (ConnectedToNetwork == e) {
         return;
      }
      ConnectedToNetwork = e;
      if (!e && Connected) {
         Connected = false;
         ConnectivityChanged?.Invoke(this, false);
      }
      ConnectionToNetworkStatusChanged?.Invoke(this, ConnectedToNetwork);
   }

   /// <summary>
   /// Only records the callback; the constructor's wildcard subscription already covers the topic.
   /// objectName is stored as given and later compared case-sensitively with the payload Name.
   /// </summary>
   public void Subscribe(string libraryName, string objectName, Action<string> callback) {
      var subReference = new SubscriptionReference {
         ObjectName = objectName,
         Topic = BuildMqttTopic(libraryName, false)
      };
      _messageSubscribers.Add(subReference, callback);
   }

   public void RequestResponse(string libraryName, string objectName, string payload, Action<string> callback) {
      var mqttTopic = BuildMqttTopic(libraryName);

      // payload Name Prüfung/Anpassung
      var jObject = JsonNode.Parse(payload) as JsonObject;
      // The payload must parse to a JSON object. Its Name is set to objectName, replacing any
      // existing value, e.g. {"Value":1} is sent with Name "Flow" added.
      jObject!["Name"] = objectName;

      // Fire-and-forget with a fixed timeout of 5000 × 5 = 25000 ms; results arrive only through
      // callback.
      Task.Run(async () => {
         await SendRequestAndAwaitResponse(mqttTopic, jObject.ToString(), callback, TimeSpan.FromMilliseconds(RequestTimeOutInMS * 5));
      });
   }

   public async Task RequestResponseAsync(string libraryName, string objectName, string payload, Action<string> callback, TimeSpan timeout) {
      var mqttTopic = BuildMqttTopic(libraryName);

      // payload Name Prüfung/Anpassung
      var jObject = JsonNode.Parse(payload) as JsonObject;
      jObject!["Name"] = objectName;

      await SendRequestAndAwaitResponse(mqttTopic, jObject.ToString(), callback, timeout);
   }
   
   /// <summary>
   /// Blocks on the unsubscribe, which uses the handle stored by the constructor's background task.
   /// </summary>
   public void Dispose() {
      _messagingClient.ConnectivityChanged -= NorroZaClientConnectivityChanged;
      _messagingClient.Unsubscribe(_messageSubscription!).GetAwaiter().GetResult();
      _messageSubscribers.Clear();
   }
   
   public async ValueTask DisposeAsync() {
      _messagingClient.ConnectivityChanged -= NorroZaClientConnectivityChanged;
      await _messagingClient.Unsubscribe(_messageSubscription!);
      _messageSubscribers.Clear();
   }
   
   /// <summary>
   /// Topics stop at the library level, e.g. service "Pump", library "Lib", appendix "2" give
   /// "serviceinteraction/request/pump/lib/2".
   /// </summary>
   private string BuildMqttTopic(string libraryName, bool request = true) {
      var subject = request? "request" : "information";
      var topic = $"serviceinteraction/{subject}/{ServiceName.ToLower()}/{libraryName.ToLower()}";
      if (!_isSingleton) {
         topic += "/" + _positioning.GetPositionAppendix();
      }
      return topic;
   }

   private void ServiceMessageReceived(object? sender, SubscribeMessageReceivedEventArgs e) {
      // Candidates are all subscribers whose stored topic is a prefix of the received topic.
      var matchingSubscriber = _messageSubscribers.Keys.Where(keyObject => e.Topic.StartsWith(keyObject.Topic));
      if (!matchingSubscriber.Any()) {
         return;
      }

      // Name Prüfung
      var jObject = JsonNode.Parse(e.Payload) as JsonObject;
      // Messages with no Name, or whose Name matches no candidate, are dropped before the liveness
      // stamp, so they never set Connected.
      if (jObject!["Name"] == null) {
         return;
      }
      string objectName = jObject["Name"]!.ToString();
      // Only the first match is called, even when several callbacks registered the same library
      // and object.
      var subscriptionToBeCalled = matchingSubscriber.FirstOrDefault(keyObject => keyObject.ObjectName.Equals(objectName));
      if (subscriptionToBeCalled == null) {
         return;
      }

      _lastCommunicationFromServer = DateTimeOffset.Now;
      if (!Connected) {
         Connected = true;
         Log.Information("ServiceMessageReceived received Message changed to connected: {ServiceName} ", ServiceName);
         ConnectivityChanged?.Invoke(this, Connected);
      }
      _messageSubscribers[subscriptionToBeCalled].Invoke(e.Payload);
   }

   /// <summary>
   /// Any reply, even an empty one, marks the service connected. Only non-blank replies other than
   /// "null" refresh the last-communication time and reach callback.
   /// </summary>
   private async Task SendRequestAndAwaitResponse(string topic, string payload, Action<string> callback, TimeSpan timeout) {
      var requester = _messagingClient.StandardRequester;
      var requestTime = DateTimeOffset.Now;
      try {
         var responsePayload = await requester.Request(topic, payload, timeout);
         Log.Debug("{Class} Response from ServiceInteractionMqtt {Response}", DebugInfo, responsePayload);
         var messageReceivedTime = DateTimeOffset.Now;

         if (!Connected) {
            Connected = true;
            ConnectivityChanged?.Invoke(this, Connected);
         }

         if (responsePayload == "null" || string.IsNullOrWhiteSpace(responsePayload)) {
            Log.Debug("{Class} Suspicious response payload: {Response} from topic {Topic}", DebugInfo, responsePayload, topic);
            return;
         }
         if(messageReceivedTime - requestTime > TimeSpan.FromSeconds(10)){
            Log.Warning("{Class} Request to Response time > 10s there seem to be problems with the network! Topic: {topic}",DebugInfo,topic);
         }

         _lastCommunicationFromServer = DateTimeOffset.Now;
         callback.Invoke(responsePayload);
      } catch (TimeoutException) {
         // Goes disconnected only if no routed message or usable reply arrived after this request
         // was sent.
         if (requestTime > _lastCommunicationFromServer && Connected) {
            Connected = false;
            Log.Information("SendRequestAndAwaitResponse failed changed to disconnected: {ServiceName}", ServiceName);
            ConnectivityChanged?.Invoke(this, Connected);
         }

      } catch (Exception exception) {
         Log.Error(exception, "{Class} Exception in SendRequestAndAwaitResponse on Topic : {Topic} - reason: {Message}", DebugInfo, topic, exception.Message);
      }
   }
   /// <summary>
   /// Key for one Subscribe call, holding the information topic and the exact object name to match.
   /// </summary>
   private class SubscriptionReference
   {
      public required string Topic { get; set; }
      public required string ObjectName { get; set; }
   }
}
