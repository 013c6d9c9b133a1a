/*
 * Exposes a service to remote clients through the messaging client. Publish sends on "information"
 * topics, and each registered responder answers on its own "request" topic, built from the header,
 * service name, library, object and, for positioned instances, the position appendix. A responder
 * may also listen on a broadcast wildcard topic that omits the service name. There, any trailing
 * topic levels act as position tokens, checked against this instance's position filters before the
 * handler runs. Broadcast handlers sit in a dictionary keyed by a per-registration reference,
 * while subscriptions and responders are kept so Dispose or DisposeAsync can release them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using NorroZa.Common.Interfaces;
using NorroZa.Common.Models;

namespace ServiceInteractions.Domain.Communicator.Mqtt;

public class MqttExplicitSubscriptionServerCommunicator : IServiceServerCommunicator, IDisposable, IAsyncDisposable
{
   private readonly INorroZaClient _messagingClient;
   private readonly bool _isSingleton;
   private readonly string _subscribeTopicHeader;
   
   public bool ConnectedToNetwork { get; private set; }
   public event EventHandler<bool>? ConnectionToNetworkStatusChanged;
   public string ServiceName { get; private set; }
   public IPositioning? Positioning { get; private set; }
   public string? DomainSpecifier { get; private set; }
   public string? MessageDomain { get; private set; }
   
   /// <summary>
   /// Handlers for broadcast subscriptions. Keys compare by reference, so each lookup uses the same
   /// instance the subscription lambda captured. The Keys scan in registration doubles as the
   /// duplicate check.
   /// </summary>
   private readonly Dictionary<ResponderReference, IServiceServerCommunicator.HandleRequestFunction> _broadCastResponderFunctions = new();
   private readonly List<INorroZaResponder> _registeredLibraryResponders = new();
   private readonly List<IBravorioSubscription> _registeredBroadcastSubscriptions = new();

   public MqttExplicitSubscriptionServerCommunicator(INorroZaClient messagingClient,
         string serviceName, IPositioning positioning, string? messageDomain = null, string? domainSpecifier = null) {
      _messagingClient = messagingClient;
      ConnectedToNetwork = _messagingClient.Connected;
      _messagingClient.ConnectivityChanged += NorroZaClientConnectivityChanged;
      Positioning = positioning;
      ServiceName = serviceName;
      DomainSpecifier = !string.IsNullOrEmpty(domainSpecifier) ? domainSpecifier : string.Empty;
      MessageDomain = !string.IsNullOrEmpty(messageDomain) ? messageDomain : "serviceinteractionspecific";
      // True when no appendix exists; the appendix is read again each time a topic is built.
      _isSingleton = string.IsNullOrEmpty(Positioning.GetPositionAppendix());
      // e.g. domain specifier "site" gives "site/serviceinteractionspecific"; none gives
      // "serviceinteractionspecific".
      _subscribeTopicHeader = (!string.IsNullOrEmpty(domainSpecifier)? domainSpecifier + "/":string.Empty) + MessageDomain;
   }

   /// <summary>
   /// Only forwards real changes, since this side keeps no service-level Connected state.
   /// </summary>
   private void NorroZaClientConnectivityChanged(object? sender, bool e) {
      if (ConnectedToNetwork == e) {
         return;
      }
      ConnectedToNetwork = e;
      ConnectionToNetworkStatusChanged?.Invoke(this, ConnectedToNetwork);
   }

   /// <summary>
   /// e.g. library "Lib", object "Val", appendix "2" publish to
   /// "&lt;header&gt;/information/&lt;service&gt;/lib/val/2".
   /// </summary>
   public async Task Publish(string libraryName, string objectName, string payload) {
      var subscribeTopic = BuildMqttTopic(libraryName, objectName, false);
      await _messagingClient.Publish(subscribeTopic, payload);
   }
   
   private string BuildMqttTopic(string libraryName, string objectName, bool request) {
      var subject = request? "request" : "information";
      var topic = $"{_subscribeTopicHeader}/{subject}/{ServiceName.ToLower()}/{libraryName.ToLower()}/{objectName.ToLower()}";
      if (!_isSingleton) {
         topic += "/" + Positioning!.GetPositionAppendix();
      }
      return topic;
   }

   /// <summary>
   /// Blocks on each asynchronous call. The duplicate check sees only pairs registered with a
   /// broadcast subscription, because only those enter the dictionary. Registering the same pair
   /// again without one still creates another responder.
   /// </summary>
   public void RegisterResponder(string libraryName, string objectName, IServiceServerCommunicator.HandleRequestFunction respondFunction, bool addAdditionalBroadcastSubscription) {
      var responderReference = new ResponderReference {
         LibraryName = libraryName.ToLower(),
         ObjectName = objectName.ToLower(),
         AdditionalBroadcastSubscription = addAdditionalBroadcastSubscription
      };
      if (_broadCastResponderFunctions.Keys.Any(key => key.ObjectName.Equals(responderReference.ObjectName) && key.LibraryName.Equals(responderReference.LibraryName))) {
         Serilog.Log.Error("There is already a responder registered for  LibraryName: {libraryName} ObjectName: {objectName}", responderReference.LibraryName, responderReference.ObjectName);
         return;
      }
      if (addAdditionalBroadcastSubscription) {
         // The topic carries no service name, e.g. "<header>/request/lib/val/#". The # wildcard
         // takes any trailing levels, which BroadcastRequestReceived reads as position tokens.
         var subscribeTopic = $"{_subscribeTopicHeader}/request/{responderReference.LibraryName}/{responderReference.ObjectName}/#";
         var subscription = _messagingClient.Subscribe(subscribeTopic,
               (sender, e) => { BroadcastRequestReceived(e, responderReference); })
            .GetAwaiter().GetResult();
         _broadCastResponderFunctions.Add(responderReference,respondFunction);
         _registeredBroadcastSubscriptions.Add(subscription);
      }
      var requestTopic = BuildMqttTopic(libraryName, objectName, true);
      // The handler runs synchronously, and its return value is handed back as an already
      // completed task to form the reply.
      var messagingClientResponder = _messagingClient.CreateResponder(requestTopic,
            request => Task.FromResult(respondFunction.Invoke(request)))
         .GetAwaiter().GetResult();
      _registeredLibraryResponders.Add(messagingClientResponder);
   }

   /// <summary>
   /// Same steps as RegisterResponder, but each asynchronous call is awaited instead of blocked on.
   /// </summary>
   public async Task RegisterResponderAsync(string libraryName, string objectName, IServiceServerCommunicator.HandleRequestFunction respondFunction, bool addAdditionalBroadcastSubscription) {
      var responderReference = new ResponderReference {
         LibraryName = libraryName.ToLower(),
         ObjectName = objectName.ToLower(),
         AdditionalBroadcastSubscription = addAdditionalBroadcastSubscription
      };
      if (_broadCastResponderFunctions.Keys.Any(key => key.ObjectName.Equals(responderReference.ObjectName) && key.LibraryName.Equals(responderReference.LibraryName))) {
         Serilog.Log.Error("There is already a responder registered for  LibraryName: {libraryName} ObjectName: {objectName}", responderReference.LibraryName, responderReference.ObjectName);
         return;
      }
      if (addAdditionalBroadcastSubscription) {
         var subscribeTopic = $"{_subscribeTopicHeader}/request/{responderReference.LibraryName}/{responderReference.ObjectName}/#";
         var subscription = await _messagingClient.Subscribe(subscribeTopic,
               (sender, e) => { BroadcastRequestReceived(e, responderReference); });
         _broadCastResponderFunctions.Add(responderReference, respondFunction);
         _registeredBroadcastSubscriptions.Add(subscription);
      }
      var requestTopic = BuildMqttTopic(libraryName, objectName, true);
      var messagingClientResponder = await _messagingClient.CreateResponder(requestTopic,
            request => Task.FromResult(respondFunction.Invoke(request)));
      _registeredLibraryResponders.Add(messagingClientResponder);
   }

   /// <summary>
   /// Example: header "a/b" has two levels, so positionStart is 5, and topic
   /// "a/b/request/lib/val/1/3" yields tokens ["1","3"]. A topic of exactly "a/b/request/lib/val"
   /// gives an empty range and is accepted. The handler's return value is discarded, so broadcast
   /// requests get no reply from here.
   /// </summary>
   private void BroadcastRequestReceived(SubscribeMessageReceivedEventArgs e, ResponderReference responderReference) {
      var topicParts = e.Topic.Split('/').ToList();
      // Skips the header levels, "request", library and object.
      var positionStart = _subscribeTopicHeader.Split('/').Length + 3;
      var numericPositioningTokenFromTopic = topicParts.GetRange(positionStart, topicParts.Count - positionStart);
      if (!IsRelevantForMyPositioning(numericPositioningTokenFromTopic)) {
         return;
      }
      _broadCastResponderFunctions[responderReference].Invoke(e.Payload);
   }

   /// <summary>
   /// Tokens are checked in order. An empty list accepts, reaching an empty token accepts, and any
   /// earlier token missing from the filters rejects. With filters ["1","3"]: ["1","3"] passes,
   /// ["1","4"] fails, ["1",""] passes.
   /// </summary>
   private bool IsRelevantForMyPositioning(List<string>positioningTokens) {
      if (!positioningTokens.Any()) {
         return true;
      }
      var numericPositioningTokenFilters = Positioning!.GetPositionFilters().ToList();
      for (var tokenIndex = 0; tokenIndex < positioningTokens.Count; tokenIndex++) {
         if (string.IsNullOrEmpty(positioningTokens[tokenIndex])) {
            return true;
         }
         if (!numericPositioningTokenFilters.Contains(positioningTokens[tokenIndex])) {
            return false;
         }
      }
      return true;
         
   }
   
   /// <summary>
   /// Broadcast subscriptions are released first, then the responders are disposed, and only then
   /// are all three collections emptied.
   /// </summary>
   public void Dispose() {
      _messagingClient.ConnectivityChanged -= NorroZaClientConnectivityChanged;
      foreach (var subscription in _registeredBroadcastSubscriptions) {
         _messagingClient.Unsubscribe(subscription).GetAwaiter().GetResult();
      }
      foreach (var responder in _registeredLibraryResponders) {
         responder.Dispose();
      }
      _registeredBroadcastSubscriptions.Clear();
      _registeredLibraryResponders.Clear();
      _broadCastResponderFunctions.Clear();
   }

   public async ValueTask DisposeAsync() {
      _messagingClient.ConnectivityChanged -= NorroZaClientConnectivityChanged;
      foreach (var subscription in _registeredBroadcastSubscriptions) {
         await _messagingClient.Unsubscribe(subscription);
      }
      foreach (var responder in _registeredLibraryResponders) {
         await responder.DisposeAsync();
      }
      _registeredBroadcastSubscriptions.Clear();
      _registeredLibraryResponders.Clear();
      _broadCastResponderFunctions.Clear();
   }
   
   /// <summary>
   /// Key for broadcast handlers. It has no equality overrides, so dictionary lookups go by
   /// instance, not by field values.
   /// </summary>
   private class ResponderReference
   {
      public required string LibraryName { get; set; }
      public required string ObjectName { get; set; }
      public required bool AdditionalBroadcastSubscription { get; set; }
   }
}
