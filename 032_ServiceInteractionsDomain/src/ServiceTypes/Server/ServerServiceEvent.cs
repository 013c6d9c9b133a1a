/*
 * Publishes typed events. After Initialize stores the communicator, FireEvent or FireEventAsync
 * wraps the payload and its timestamp in an EventPayloadStructure, serializes it to JSON and
 * publishes it under LibraryName/ObjectName. No responder is registered, so this type only sends.
 */
using Framework.Json.SystemText;

using ServiceInteractions.Domain.Communicator;
using ServiceInteractions.Domain.ServiceTypes.ServiceTypePayloads;

using System;
using System.Text.Json;
using System.Threading.Tasks;

namespace ServiceInteractions.Domain.ServiceTypes.Server {
	public class ServerServiceEvent<TEventType> : ServerServiceTypeBase {
		public ServerServiceEvent ( string libraryName, string objectName ) : base(libraryName, objectName) {
		}

		public void Initialize ( IServiceServerCommunicator communicator ) {
			_serverCommunicator = communicator;
		}

		public void FireEvent ( TEventType eventPayload, DateTimeOffset eventTime ) {
			// The caller supplies the event time, so it can differ from the moment the message is
			// published.
			var event2Send = new EventPayloadStructure<TEventType>{ Time = eventTime, Properties = eventPayload };
			_serverCommunicator.Publish(LibraryName, ObjectName, JsonSerializer.Serialize(event2Send, SystemTextOptions.Options));
		}

		public async Task FireEventAsync(TEventType eventPayload, DateTimeOffset eventTime) {
			var event2Send = new EventPayloadStructure<TEventType> { Time = eventTime, Properties = eventPayload };
			await _serverCommunicator.Publish(LibraryName, ObjectName, JsonSerializer.Serialize(event2Send, SystemTextOptions.Options));
		}
	}
}
