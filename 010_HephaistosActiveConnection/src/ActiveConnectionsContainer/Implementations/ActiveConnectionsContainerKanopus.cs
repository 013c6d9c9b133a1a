/*
 * Tracks a connection slot and a data record per registered correlation id and drives them from
 * MQTT state-change messages. A background subscription covers every topic under the state-changed
 * prefix; an Active message rebuilds the named id's connection through the factory, and any other
 * state disposes it. Each built connection's data and events are tagged with its id, cached in the
 * data record and re-raised as the container's own events. SetCorrelationIdList must come first:
 * messages for unregistered ids are dropped, and building a connection reads the connect flags it
 * stored.
 */
using Framework.Json.SystemText;
using Hephaistos.Common.Models;
using NorroZa.Mqtt.Kanopus.KanopusClient;
using NorroZa.Common.Interfaces;
using System;
using System.Collections.Generic;
using System.Text.Json;
using NorroZa.Common.Models;
using System.Linq;
using System.Threading.Tasks;

namespace Hephaistos.ActiveConnection.ActiveConnectionsContainer.Implementations
{
    public class ActiveConnectionsContainerKanopus : IActiveConnectionsContainer, IDisposable
    {
        private readonly IKanopusNorroZaClient _kanopusNorroZaClient;
        private readonly ActiveConnectionFactory _connectionFactory;
        /// <summary>
        /// Assigned by the unawaited task started in the constructor, so it stays null until that
        /// subscription completes.
        /// </summary>
        private IBravorioSubscription _messageSubscription;
        private ActiveConnectionConnectParameters _connectionParameters;

        public event EventHandler<DataChangedModel> ResultDataChanged;
        public event EventHandler<DataChangedModel> ViewDataChanged;
        public event EventHandler<EventFiredModel> EventFired;
        public event EventHandler<StatusChangedModel> ConnectionStatusChanged;

        /// <summary>
        /// Cached data per registered id; always holds the same keys as _activeConnectionMap, since
        /// both are filled together.
        /// </summary>
        protected readonly Dictionary<Guid, ActiveConnectionData> _activeConnectionInformation = new Dictionary<Guid, ActiveConnectionData>();
        /// <summary>
        /// Current connection per registered id; the slot's connection is null while none is
        /// running.
        /// </summary>
        private readonly Dictionary<Guid, ActiveConnectionCorrelation> _activeConnectionMap =
            new Dictionary<Guid, ActiveConnectionCorrelation>();

        public ActiveConnectionsContainerKanopus(IKanopusNorroZaClient kanopusNorroZaClient, ActiveConnectionFactory connectionFactory)
        {
            _kanopusNorroZaClient = kanopusNorroZaClient;
            _connectionFactory = connectionFactory;
            Task.Run(async () =>
            {
                // The # wildcard matches every id under the prefix, e.g.
                // activeconnection/statechanged/<id>.
                _messageSubscription = await _kanopusNorroZaClient.Subscribe(ActiveConnectionMqttPayload.ActiveConnectionTopic + "#", ActiveConnectionStatusChanged);
            });
        }

        public virtual Task SetCorrelationIdList(List<Guid> correlationIds, ActiveConnectionConnectParameters connectionParameters)
        {
            // Stored for later: every connection built afterwards subscribes according to these
            // flags.
            _connectionParameters = connectionParameters;
            correlationIds.ForEach((correlationId) =>
            {
                // Dictionary.Add throws on a duplicate key, so registering an id twice fails, as
                // does passing an id twice in one list; ids added before the throw stay
                // registered.
                _activeConnectionMap.Add(correlationId, new ActiveConnectionCorrelation()
                {
                    CorrelationId = correlationId
                });
                _activeConnectionInformation.Add(correlationId, new ActiveConnectionData());
            });

            return Task.CompletedTask;
        }

        public ActiveConnectionData GetCurrentData(Guid correlationId)
        {
            // Returns the stored record itself, so later updates are visible through it; unknown
            // ids give null.
            return _activeConnectionInformation.ContainsKey(correlationId) ? _activeConnectionInformation[correlationId] : null;
        }

        public void SendEvent(Guid correlationId, HephaistosEvent hephaistosEvent)
        {
            // Events for unregistered ids are dropped, and so are events for ids whose slot holds
            // no connection.
            if (!_activeConnectionMap.ContainsKey(correlationId))
            {
                return;
            }

            _activeConnectionMap[correlationId].ActiveConnection?.SendHephaistosEvent(hephaistosEvent);
        }

        public void Dispose()
        {
            _activeConnectionMap.Values.ToList().ForEach((activeConnection) =>
            {
                activeConnection.ActiveConnection?.Dispose();
            });

            _kanopusNorroZaClient.Unsubscribe(_messageSubscription);
        }

        /// <summary>
        /// Replaces the connection for an already registered id; an id missing from the map makes
        /// the indexer throw.
        /// </summary>
        protected void CreateActiveConnectionForCorrelationId(Guid correlationId, string activeConnectionDefinition)
        {
            if (_activeConnectionMap[correlationId].ActiveConnection != null)
            {
                _activeConnectionMap[correlationId].ActiveConnection.Dispose();
            }

            // A null result, from the suspended marker or an unsupported type, returns before any
            // wiring or storing.
            var newActiveConnection = _connectionFactory.CreateActiveConnection(activeConnectionDefinition);
            if (newActiveConnection == null)
            {
                return;
            }

            // Handlers are attached before any feed is subscribed; each lambda captures
            // correlationId so forwarded updates carry this id.
            newActiveConnection.ResultDataChanged += (s, e) =>
            {
                ProcessResultDataChanged(correlationId, e);
            };
            newActiveConnection.ViewDataChanged += (s, e) =>
            {
                ProcessViewDataChanged(correlationId, e);
            };
            newActiveConnection.EventFired += (s, e) =>
            {
                ProcessEventFired(correlationId, e);
            };

            if (_connectionParameters.ConnectToResultData)
            {
                newActiveConnection.SubscribeToResultData();
            }

            if (_connectionParameters.ConnectToViewData)
            {
                newActiveConnection.SubscribeToViewData();
            }

            if (_connectionParameters.ConnectToEventFeed)
            {
                newActiveConnection.SubscribeToEventFeed();
            }

            // Stored only once fully wired and subscribed.
            _activeConnectionMap[correlationId].ActiveConnection = newActiveConnection;
        }

        /// <summary>
        /// Re-raises the cached result and view data for one registered id even if unchanged; an
        /// unregistered id makes the indexer throw.
        /// </summary>
        protected void FireDataChangedEventsForCorrelationId(Guid correlationId)
        {
            ResultDataChanged?.Invoke(this, new DataChangedModel()
            {
                CorrelationId = correlationId,
                Data = _activeConnectionInformation[correlationId].CurrentResultData
            });
            ViewDataChanged?.Invoke(this, new DataChangedModel()
            {
                CorrelationId = correlationId,
                Data = _activeConnectionInformation[correlationId].CurrentViewData
            });
        }

        private void ActiveConnectionStatusChanged(object sender, SubscribeMessageReceivedEventArgs e)
        {
            // The id is the final topic segment: activeconnection/statechanged/<guid> gives that
            // guid; a segment not in GUID form makes the Guid constructor throw.
            Guid activeConnectionCorrelationId = new Guid(e.Topic.Split('/').Last());

            if (!_activeConnectionMap.ContainsKey(activeConnectionCorrelationId))
            {
                return;
            }

            var activeConnectionDefinitionChanged = JsonSerializer.Deserialize<ActiveConnectionMqttPayload>(e.Payload, SystemTextOptions.Options);

            // Active always tears down any running connection and builds a fresh one from the
            // payload's definition, even if one is already running.
            if (activeConnectionDefinitionChanged.NewState == ConnectionState.Active)
            {
                if(_activeConnectionMap[activeConnectionCorrelationId].ActiveConnection != null)
                {
                    _activeConnectionMap[activeConnectionCorrelationId].ActiveConnection.Dispose();
                    _activeConnectionMap[activeConnectionCorrelationId].ActiveConnection = null;
                }

				CreateActiveConnectionForCorrelationId(activeConnectionCorrelationId, activeConnectionDefinitionChanged.ActiveConnectionDefinition);
            }
            else
            {
                // Suspended, Terminated or Initializing: the connection is disposed and the slot
                // cleared, with none rebuilt.
                if(_activeConnectionMap[activeConnectionCorrelationId].ActiveConnection != null)
                {
                    _activeConnectionMap[activeConnectionCorrelationId].ActiveConnection.Dispose();
                    _activeConnectionMap[activeConnectionCorrelationId].ActiveConnection = null;
                }
            }

            // The state is recorded and announced for every handled message, including when the
            // factory produced no connection.
            _activeConnectionInformation[activeConnectionCorrelationId].CurrentState = activeConnectionDefinitionChanged.NewState;
            ConnectionStatusChanged?.Invoke(this, new StatusChangedModel()
            {
                CorrelationId = activeConnectionCorrelationId,
                NewState = activeConnectionDefinitionChanged.NewState
            });
        }

        private void ProcessEventFired(Guid correlationId, HephaistosEvent e)
        {
            EventFired?.Invoke(this, new EventFiredModel()
            {
                CorrelationId = correlationId,
                Event = e
            });
        }

        private void ProcessViewDataChanged(Guid correlationId, string e)
        {
            // Cached before raising, so handlers reading GetCurrentData see the new value.
            _activeConnectionInformation[correlationId].CurrentViewData = e;
            ViewDataChanged?.Invoke(this, new DataChangedModel()
            {
                CorrelationId = correlationId,
                Data = e
            });
        }

        private void ProcessResultDataChanged(Guid correlationId, string e)
        {
            // Same order as view data: cache first, then raise.
            _activeConnectionInformation[correlationId].CurrentResultData = e;
            ResultDataChanged?.Invoke(this, new DataChangedModel()
            {
                CorrelationId = correlationId,
                Data = e
            });
        }

        /// <summary>
        /// Slot pairing an id with its current connection, which is null when none is running.
        /// </summary>
        private sealed class ActiveConnectionCorrelation
        {
            public Guid CorrelationId { get; set; } = Guid.Empty;
            public IActiveConnection ActiveConnection { get; set; }
        }
    }
}
