/*
 * Serves requests and publishes objects over an INorroZaClient, scoping topics by service name,
 * library name and an optional position appendix. Registration stores one handler per library and
 * object name, creates one client responder per library on its request topic, and can add one
 * broadcast subscription per library. Incoming requests, direct or broadcast, are routed to a
 * handler by the payload's JSON "Name" property, and direct replies that are JSON objects get
 * "Name" set back. The client's connectivity is mirrored into ConnectedToNetwork. Dispose releases
 * the subscriptions and responders made during registration.
 */
using Framework.Json.SystemText;
using Serilog;
using NorroZa.Common.Interfaces;
using NorroZa.Common.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;
using System.Threading.Tasks;

namespace ServiceInteractions.Domain.Communicator.Mqtt
{
    public class MqttServiceServerCommunicator : IServiceServerCommunicator
    {
        private readonly INorroZaClient _messagingClient;
        private readonly IPositioning _positioning;
        /// <summary>
        /// True when the position appendix was empty at construction; topics then carry no trailing
        /// position segment.
        /// </summary>
        private readonly bool _isSingleton;

        /// <summary>
        /// One handler per library and object pair; it also records which libraries already have a
        /// responder, since that check searches these keys.
        /// </summary>
        private readonly Dictionary<ResponderReference, IServiceServerCommunicator.HandleRequestFunction> _responderFunctions = new Dictionary<ResponderReference, IServiceServerCommunicator.HandleRequestFunction>();
        /// <summary>
        /// Broadcast request subscriptions, at most one per library name, kept so Dispose can
        /// unsubscribe them.
        /// </summary>
        private readonly Dictionary<string, IBravorioSubscription> _registeredBroadcastResponderSubscriptions = new Dictionary<string, IBravorioSubscription>();

        /// <summary>
        /// One client responder per library name, created on that library's first registration and
        /// disposed in Dispose.
        /// </summary>
        private readonly Dictionary<string, INorroZaResponder> _registeredLibraryResponders = new Dictionary<string, INorroZaResponder>();

        public bool ConnectedToNetwork { get; private set; }
        public event EventHandler<bool> ConnectionToNetworkStatusChanged;

        public string ServiceName { get; private set; }

        public MqttServiceServerCommunicator(INorroZaClient messagingClient, string serviceName, IPositioning positioning)
        {
            this._messagingClient = messagingClient;
            // Seeds the status from the client's current state, so the first change event is
            // compared against it.
            ConnectedToNetwork = _messagingClient.Connected;
            _messagingClient.ConnectivityChanged += NorroZaClientConnectivityChanged;
            this._positioning = positioning;

            this.ServiceName = serviceName;

            // Decided once here: a singleton never gets a position segment, even if the appendix
            // later becomes non-empty, while a non-singleton reads the appendix anew for each
            // topic.
            this._isSingleton = string.IsNullOrEmpty(_positioning.GetPositionAppendix());
        }

        private void NorroZaClientConnectivityChanged(object sender, bool e)
        {
            // Forwards only real changes, so repeated notifications with the same value raise no
            // event.
            if (ConnectedToNetwork != e)
            {
                this.ConnectedToNetwork = e;
                this.ConnectionToNetworkStatusChanged?.Invoke(this, ConnectedToNetwork);
            }
        }

        public async Task Publish(string libraryName, string objectName, string payload)
        {
            // The payload must parse to a JSON object, because Name is written into it before
            // publishing.
            var payloadJsonNode = JsonNode.Parse(payload);
            payloadJsonNode["Name"] = objectName;
            // Publishes go to the information topic, e.g.
            // serviceinteraction/information/timer/settings for service Timer and library Settings
            // on a singleton.
            var topic = BuildMqttTopic(libraryName, false);
            await _messagingClient.Publish(topic, payloadJsonNode.ToString());
        }

        /// <summary>
        /// Lowercases service and library names; for service Timer and library Settings a request
        /// topic is serviceinteraction/request/timer/settings.
        /// </summary>
        private string BuildMqttTopic(string libraryName, bool request)
        {
            var requestOrInformation = request ? ServiceInteractionDefinitions.ServerRequest : ServiceInteractionDefinitions.ClientInformation;

            var topic = $"{ServiceInteractionDefinitions.DomainName}/{requestOrInformation}/{ServiceName.ToLower()}/{libraryName.ToLower()}";

            // With appendix lane3 that request topic becomes
            // serviceinteraction/request/timer/settings/lane3.
            if (!_isSingleton)
                topic += $"/{_positioning.GetPositionAppendix()}";
            return topic;
        }

        /// <summary>
        /// Blocking twin of RegisterResponderAsync with the same steps, waiting synchronously on
        /// the client's Subscribe and CreateResponder calls.
        /// </summary>
        public void RegisterResponder(string libraryName, string objectName, IServiceServerCommunicator.HandleRequestFunction respondFunction, bool addAdditionalBroadcastSubscription)
        {
            var requestReference = new ResponderReference()
            {
                LibraryName = libraryName,
                ObjectName = objectName,
            };

            // A second registration for the same library and object, matched case-sensitively, is
            // logged and ignored, so the first handler stays and no topics are touched.
            if (_responderFunctions.Keys.Any(key => key.ObjectName.Equals(requestReference.ObjectName) && key.LibraryName.Equals(requestReference.LibraryName)))
            {
                Log.Error("There is already a responder registered for  LibraryName:{libraryName} ObjectName:{objectName}", 
                    requestReference.LibraryName, requestReference.ObjectName);
                return;
            }

            // Made once per library, on the first registration that asks for it, even if earlier
            // registrations for that library did not.
            if (addAdditionalBroadcastSubscription && !_registeredBroadcastResponderSubscriptions.ContainsKey(requestReference.LibraryName))
            {
                // Broadcast topics leave out the service name, so token 2 is the library and later
                // levels are positions, e.g. serviceinteraction/request/settings/hall1/lane3.
                var broadcastRequestTopic =
                    $"{ServiceInteractionDefinitions.DomainName}/{ServiceInteractionDefinitions.ServerRequest}/{requestReference.LibraryName.ToLower()}/#";
                var subscription = _messagingClient.Subscribe(broadcastRequestTopic,
                    (_, e) => BroadcastRequestReceived(e, requestReference.LibraryName)).GetAwaiter().GetResult();
                _registeredBroadcastResponderSubscriptions.Add(requestReference.LibraryName, subscription);
            }

            // Must run before the handler is added below; if Add came first, this test would find
            // the new key and no responder would ever be created for the library.
            if (!_responderFunctions.Keys.Any(key => key.LibraryName.Equals(requestReference.LibraryName)))
            {
                var mqttTopic = BuildMqttTopic(requestReference.LibraryName, true);

                // The callback carries only the library name; ResponderTask picks the object per
                // request from the payload's Name.
                var responder = _messagingClient.CreateResponder(mqttTopic,
                    request => ResponderTask(requestReference.LibraryName, request)).GetAwaiter().GetResult();

                _registeredLibraryResponders.Add(requestReference.LibraryName, responder);
            }

            // Added last, after the topics exist, so later lookups for this library find both the
            // responder and this handler.
            _responderFunctions.Add(new ResponderReference()
            {
                LibraryName = requestReference.LibraryName,
                ObjectName = requestReference.ObjectName,
            }, respondFunction);
        }

        /// <summary>
        /// Same ordered steps as RegisterResponder, awaiting Subscribe and CreateResponder; if
        /// either throws, earlier steps stay in place and the handler is not added.
        /// </summary>
        public async Task RegisterResponderAsync(string libraryName, string objectName, IServiceServerCommunicator.HandleRequestFunction respondFunction, bool addAdditionalBroadcastSubscription)
        {
            var requestReference = new ResponderReference()
            {
                LibraryName = libraryName,
                ObjectName = objectName,
            };

            if (_responderFunctions.Keys.Any(key => key.ObjectName.Equals(requestReference.ObjectName) && key.LibraryName.Equals(requestReference.LibraryName)))
            {
                Log.Error("There is already a responder registered for  LibraryName:{libraryName} ObjectName:{objectName}",
                    requestReference.LibraryName, requestReference.ObjectName);
                return;
            }

            if (addAdditionalBroadcastSubscription && !_registeredBroadcastResponderSubscriptions.ContainsKey(requestReference.LibraryName))
            {
                var broadcastRequestTopic =
                    $"{ServiceInteractionDefinitions.DomainName}/{ServiceInteractionDefinitions.ServerRequest}/{requestReference.LibraryName.ToLower()}/#";
                var subscription = await _messagingClient.Subscribe(broadcastRequestTopic,
                    (sender, e) => BroadcastRequestReceived(e, requestReference.LibraryName));
                _registeredBroadcastResponderSubscriptions.Add(requestReference.LibraryName, subscription);
            }

            if (!_responderFunctions.Keys.Any(key => key.LibraryName.Equals(requestReference.LibraryName)))
            {
                var mqttTopic = BuildMqttTopic(requestReference.LibraryName, true);

                var responder = await _messagingClient.CreateResponder(mqttTopic,
                    request => ResponderTask(requestReference.LibraryName, request));

                _registeredLibraryResponders.Add(requestReference.LibraryName, responder);
            }

            _responderFunctions.Add(new ResponderReference()
            {
                LibraryName = requestReference.LibraryName,
                ObjectName = requestReference.ObjectName,
            }, respondFunction);
        }

        /// <summary>
        /// Filters a broadcast message by position, finds the handler by the payload's Name and
        /// calls it; the return value is discarded, so broadcasts get no reply.
        /// </summary>
        private void BroadcastRequestReceived(SubscribeMessageReceivedEventArgs e, string libraryName)
        {
            var topicTokens = e.Topic.Split('/').ToList();

            //position part comes after lib name
            var positioningTokens = topicTokens.GetRange(3, topicTokens.Count - 3);

            if (!IsRelevantForMyPositioning(positioningTokens))
                return;


            var responders = _responderFunctions.Keys.Where(keyObject => keyObject.LibraryName.Equals(libraryName));

            var jsonNodePayload = JsonNode.Parse(e.Payload);

            // Payloads without a Name, or naming an object with no handler in this library, are
            // dropped silently.
            if (jsonNodePayload["Name"] == null)
                return;

            var objectName = jsonNodePayload["Name"].ToString();

            var responder = responders.FirstOrDefault(keyObject => keyObject.ObjectName.Equals(objectName));

            if (responder == null)
                return;

            _responderFunctions[responder].Invoke(e.Payload);
        }


        /// <summary>
        /// Each token up to the first empty one must be among this instance's position filters.
        /// With filters [hall1, lane3]: [hall1, lane3] is relevant, [hall1, lane4] fails at lane4,
        /// [hall1, ""] stops at the empty token and is relevant, and no tokens at all is relevant.
        /// </summary>
        private bool IsRelevantForMyPositioning(List<string> positioningTokens)
        {
            if (!positioningTokens.Any())
                return true;
            var filters = _positioning.GetPositionFilters().ToList();
            for (var i = 0; i < positioningTokens.Count; i++)
            {
                //last element can be left out or is empty -> is relevant by positionfilters match,
                if (string.IsNullOrEmpty(positioningTokens[i]))
                    return true;
                //if not -> must be contained in filters
                if (!filters.Contains(positioningTokens[i]))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Runs for each direct request on a library's responder; a request with no Name, or with
        /// no matching handler, gets an empty string back.
        /// </summary>
        private Task<string> ResponderTask(string libraryName, string request)
        {
            var responders = _responderFunctions.Keys.Where(keyObject => keyObject.LibraryName.Equals(libraryName));

            var jsonNodePayload = JsonNode.Parse(request);

            if (jsonNodePayload["Name"] == null)
                return Task.FromResult(string.Empty);

            var objectName = jsonNodePayload["Name"].ToString();

            var responder = responders.FirstOrDefault(keyObject => keyObject.ObjectName.Equals(objectName));

            if (responder == null)
                return Task.FromResult(string.Empty);

            // A reply that is not valid JSON makes JsonNode.Parse below throw, and a JSON null is
            // passed back unchanged like a list.
            var returns = _responderFunctions[responder].Invoke(request);

            //converter json string to json object; replies that are no object (lists, empty) go back unchanged
            if (string.IsNullOrWhiteSpace(returns) || JsonNode.Parse(returns) is not JsonObject jsonObjectReply)
                return Task.FromResult(returns);

            // Overrides any Name the handler set; e.g. a Status handler returning {"Ok":true}
            // yields {"Ok":true,"Name":"Status"}.
            jsonObjectReply["Name"] = objectName;

            return Task.FromResult(jsonObjectReply.ToString());

        }

        /// <summary>
        /// Detaches from connectivity changes first, then waits on each Unsubscribe, disposes each
        /// library responder and empties both collections.
        /// </summary>
        public void Dispose()
        {
            _messagingClient.ConnectivityChanged -= NorroZaClientConnectivityChanged;
            foreach (var registeredBroadcastResponderSubscription in _registeredBroadcastResponderSubscriptions)
                _messagingClient.Unsubscribe(registeredBroadcastResponderSubscription.Value).GetAwaiter().GetResult();
            foreach (var registeredLibraryResponder in _registeredLibraryResponders)
                registeredLibraryResponder.Value.Dispose();
            _registeredBroadcastResponderSubscriptions.Clear();
            _registeredLibraryResponders.Clear();
        }

        /// <summary>
        /// Same order as Dispose, awaiting each Unsubscribe and each responder's DisposeAsync.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
            _messagingClient.ConnectivityChanged -= NorroZaClientConnectivityChanged;
            foreach (var registeredBroadcastResponderSubscription in _registeredBroadcastResponderSubscriptions)
                await _messagingClient.Unsubscribe(registeredBroadcastResponderSubscription.Value);
            foreach (var registeredLibraryResponder in _registeredLibraryResponders)
                await registeredLibraryResponder.Value.DisposeAsync();
            _registeredBroadcastResponderSubscriptions.Clear();
            _registeredLibraryResponders.Clear();
        }

        /// <summary>
        /// Has no equality overrides, so two instances holding the same names are different
        /// dictionary keys; lookups search Keys by name and index with the key they find.
        /// </summary>
        private class ResponderReference
        {
            public string LibraryName { get; set; }
            public string ObjectName { get; set; }
        }
    }
}
