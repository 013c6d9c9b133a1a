/*
 * Lets a service client reach a remote service over the messaging client. Subscriptions listen on
 * "information" topics and requests go to "request" topics; both are built from a header, the
 * service name, the library, the object and, for positioned instances, a position appendix.
 * Connected tracks whether the service itself is answering. It turns true on a subscribed message
 * or on a reply, and turns false when a request times out with nothing heard since that request
 * was sent. ConnectedToNetwork mirrors the messaging client's own link, and losing that link also
 * forces Connected to false. Subscription handles are collected so Dispose or DisposeAsync can
 * unsubscribe them.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using NorroZa.Common.Interfaces;
using NorroZa.Common.Models;
using Serilog;

namespace ServiceInteractions.Domain.Communicator.Mqtt;

public class MqttExplicitSubscriptionClientCommunicator : IServiceClientCommunicator, IDisposable, IAsyncDisposable
{
   private const string DebugInfo = "MqttExplicitSubscriptionClientCommunicator";
   /// <summary>
   /// Base timeout: RequestResponse uses five times this value, so 25000 ms.
   /// </summary>
   private const int RequestTimeOutInMs = 5000;
   private readonly INorroZaClient _messagingClient;
   /// <summary>
   /// True when the positioning yields no appendix, in which case topics end at the object level.
   /// </summary>
   private readonly bool _isSingleton;
   /// <summary>
   /// Leading topic levels: the domain specifier and a slash when one is given, then the message
   /// domain, e.g. "site/serviceinteractionspecific" or just "serviceinteractionspecific".
   /// </summary>
   private readonly string _subscribeTopicHeader;

   public bool Connected { get; protected set; }
   public event EventHandler<bool>? ConnectivityChanged;
   public bool ConnectedToNetwork { get; private set; }
   public event EventHandler<bool>? ConnectionToNetworkStatusChanged;
   public string ServiceName { get; private set; }
   public IPositioning Positioning { get; private set; }
   public string DomainSpecifier { get; private set; }
   public string MessageDomain { get; private set; }
   
   
   /// <summary>
   /// Time of the last subscribed message or usable reply. It starts at MinValue, so a first
   /// timeout while Connected is true always counts as silence.
   /// </summary>
   private DateTimeOffset _lastCommunicationFromServer = DateTimeOffset.MinValue;
   /// <summary>
   /// Handles returned by the background subscribe calls in Subscribe, kept so disposal can release
   /// them.
   /// </summary>
   private readonly List<IBravorioSubscription> _registeredSubscribers = [];

   public MqttExplicitSubscriptionClientCommunicator(INorroZaClient messagingClient,
         string serviceName, IPositioning positioning, string? messageDomain = null, string? domainSpecifier = null) {
      _messagingClient = messagingClient;
      // Seeds the network state from the client, so the handler below only reacts to real changes.
      ConnectedToNetwork = _messagingClient.Connected;
      _messagingClient.ConnectivityChanged += NorroZaClientConnectivityChanged;
      Positioning = positioning;
      ServiceName = serviceName;
      DomainSpecifier = !string.IsNullOrEmpty(domainSpecifier) ? domainSpecifier! : string.Empty;
      MessageDomain = !string.IsNullOrEmpty(messageDomain) ? messageDomain! : "serviceinteractionspecific";
      _isSingleton = string.IsNullOrEmpty(Positioning.GetPositionAppendix());
      _subscribeTopicHeader = (!string.IsNullOrEmpty(domainSpecifier)? domainSpecifier + "/":string.Empty) + MessageDomain;
   }

   /// <summary>
   /// Repeats of the same state are ignored. A network loss first drops Connected and raises
   /// ConnectivityChanged(false), then reports the network change. Regaining the network leaves
   /// Connected false until traffic from the service arrives.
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
   /// Returns at once. The broker subscription is made on a pool thread, and its handle is stored
   /// only after that call completes.
   /// </summary>
   public void Subscribe(string libraryName, string objectName, Action<string> callback) {
      var subscribeTopic = BuildMqttTopic(libraryName, objectName, false);
      Task.Run(async () => {
         _registeredSubscribers.Add(await _messagingClient.Subscribe(subscribeTopic, (sender, e) => {
               // Each message counts as a sign of life: it stamps the time and sets Connected
               // before the callback runs. Callback exceptions are logged here and not passed back
               // into the messaging client.
               try {
                  _lastCommunicationFromServer = DateTimeOffset.Now;
                  if (!Connected) {
                     Connected = true;
                     Log.Information("Received Message changed to connected: {ServiceName}", ServiceName);
                     ConnectivityChanged?.Invoke(this, Connected);
                  }
                  callback.Invoke(e.Payload);
               } catch (Exception exception) {
                  Log.Error(exception, "{Class} Exception in on Subscribe Message Reception on Topic : {Topic} - reason: {Message}", DebugInfo, subscribeTopic, exception.Message);
               }
            }));
      });
   }

   /// <summary>
   /// Fire-and-forget: the caller gets no task, results arrive only through callback, and the
   /// timeout is fixed at 5000 × 5 = 25000 ms.
   /// </summary>
   public void RequestResponse(string libraryName, string objectName, string payload, Action<string> callback) {
      var mqttTopic = BuildMqttTopic(libraryName, objectName);
      Task.Run(async () => {
         await SendRequestAndAwaitResponse(mqttTopic, payload, callback, TimeSpan.FromMilliseconds(RequestTimeOutInMs * 5));
      });
   }

   public async Task RequestResponseAsync(string libraryName, string objectName, string payload, Action<string> callback, TimeSpan timeout) {
      var mqttTopic = BuildMqttTopic(libraryName, objectName);
      await SendRequestAndAwaitResponse(mqttTopic, payload, callback, timeout);
   }
   /// <summary>
   /// Example: header "serviceinteractionspecific", service "Pump", library "Lib", object "Flow",
   /// request true and appendix "2" give "serviceinteractionspecific/request/pump/lib/flow/2".
   /// Without an appendix the last level is left off.
   /// </summary>
   private string BuildMqttTopic(string libraryName, string objectName, bool request = true) {
      var subject = request? "request" : "information";
      var topic = $"{_subscribeTopicHeader}/{subject}/{ServiceName.ToLower()}/{libraryName.ToLower()}/{objectName.ToLower()}";
      if (!_isSingleton) {
         topic += "/" + Positioning.GetPositionAppendix();
      }
      return topic;
   }

   /// <summary>
   /// Any reply, even an empty one, marks the service connected. Only non-blank replies other than
   /// the literal "null" refresh the last-communication time and reach callback.
   /// </summary>
   private async Task SendRequestAndAwaitResponse(string topic, string payload, Action<string> callback, TimeSpan timeout) {
      var requester = _messagingClient.StandardRequester;
      var requestTime = DateTimeOffset.Now;
      try {
         var responsePayload = await requester.Request(topic, payload, timeout);
         var messageReceivedTime = DateTimeOffset.Now;
         Log.Debug("{Class} Response from ServiceInteractionMqtt", DebugInfo);
         Log.Verbose("{Response}", responsePayload);

         if (!Connected) {
            Connected = true;
            ConnectivityChanged?.Invoke(this, Connected);
         }

         if (responsePayload == "null" || string.IsNullOrWhiteSpace(responsePayload)) {
            Log.Debug("{Class} Suspicious response payload: {Response} from topic {Topic}", DebugInfo, responsePayload, topic);
            return;
         }
         // Replies slower than 10 s are still delivered, only with a warning.
         if(messageReceivedTime - requestTime > TimeSpan.FromSeconds(10)){
            Log.Warning("{Class} Request to Response time > 10s there seem to be problems with the network! Topic: {topic}",DebugInfo,topic);
         }

         _lastCommunicationFromServer = DateTimeOffset.Now;
         callback.Invoke(responsePayload);
      } catch (TimeoutException) {
         // Goes disconnected only if nothing arrived after this request was sent. For example, a
         // subscribed message received after requestTime keeps Connected true despite the timeout.
         if (requestTime > _lastCommunicationFromServer && Connected) {
            Connected = false;
            Log.Information("SendRequestAndAwaitResponse failed changed to disconnected: {ServiceName}", ServiceName);
            ConnectivityChanged?.Invoke(this, Connected);
         }

      } catch (Exception exception) {
         // Any other failure is logged and leaves the connectivity state as it was.
         Log.Error(exception, "{Class} Exception in SendRequestAndAwaitResponse on Topic : {Topic} - reason: {Message}", DebugInfo, topic, exception.Message);
      }
   }

   /// <summary>
   /// Detaches from network events and blocks on each unsubscribe in turn before emptying the list.
   /// </summary>
   public void Dispose() {
      _messagingClient.ConnectivityChanged -= NorroZaClientConnectivityChanged;
      foreach (var subscription in _registeredSubscribers) {
         _messagingClient.Unsubscribe(subscription).GetAwaiter().GetResult();
      }
      _registeredSubscribers.Clear();
   }
   
   public async ValueTask DisposeAsync() {
      _messagingClient.ConnectivityChanged -= NorroZaClientConnectivityChanged;
      foreach (var subscription in _registeredSubscribers) {
         await _messagingClient.Unsubscribe(subscription);
      }
      _registeredSubscribers.Clear();
   }
}
