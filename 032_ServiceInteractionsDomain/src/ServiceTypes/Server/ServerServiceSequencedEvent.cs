/*
 * Publishes numbered events for one library/object pair over a server communicator and keeps the
 * most recent ones in a bounded buffer that requesters can fetch. Initialize or InitializeAsync
 * must run first, because they set the communicator that firing uses; they also register a
 * responder that returns the whole buffer as a JSON array and subscribe to connectivity changes.
 * Each fired event gets the next sequence number and is appended to the buffer under a lock, then
 * published. On reconnect the newest buffered event is published again.
 */
using Framework.Json.SystemText;
using ServiceInteractions.Domain.Communicator;
using ServiceInteractions.Domain.ServiceTypes.ServiceTypePayloads;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;

namespace ServiceInteractions.Domain.ServiceTypes.Server
{
	public class ServerServiceSequencedEvent<TEventType> : ServerServiceTypeBase
	{
		private int _bufferSize;
		/// <summary>
		/// Starts at 1 and only ever rises, so numbers stay unique even after old events leave the
		/// buffer.
		/// </summary>
		private int _sequenceId = 1;
		private List<SequencedEventPayloadStructure<TEventType>> _eventList = new List<SequencedEventPayloadStructure<TEventType>>();

		public ServerServiceSequencedEvent(string libraryName, string objectName, int bufferSize = 10) : base(libraryName, objectName)
		{
			_bufferSize = bufferSize;
		}

		public void Initialize(IServiceServerCommunicator communicator)
		{
			_serverCommunicator = communicator;

			_serverCommunicator.RegisterResponder(LibraryName, ObjectName, EventListRequestReceived);
			_serverCommunicator.ConnectionToNetworkStatusChanged += NetworkConnetionStatusChanged;
		}

		public async Task InitializeAsync(IServiceServerCommunicator communicator)
		{
			_serverCommunicator = communicator;

			await _serverCommunicator.RegisterResponderAsync(LibraryName, ObjectName, EventListRequestReceived);
			_serverCommunicator.ConnectionToNetworkStatusChanged += NetworkConnetionStatusChanged;
		}

		public void FireEvent(TEventType eventPayload, DateTimeOffset eventTime)
		{
			SequencedEventPayloadStructure<TEventType> e = createEventStructureAndAddToBuffer(eventPayload, eventTime);

			_serverCommunicator.Publish(LibraryName, ObjectName, JsonSerializer.Serialize(e, SystemTextOptions.Options));
		}

		public async Task FireEventAsync(TEventType eventPayload, DateTimeOffset eventTime)
		{
			SequencedEventPayloadStructure<TEventType> e = createEventStructureAndAddToBuffer(eventPayload, eventTime);

			await _serverCommunicator.Publish(LibraryName, ObjectName, JsonSerializer.Serialize(e, SystemTextOptions.Options));
		}

		/// <summary>
		/// The lock covers numbering, appending and trimming together, so two concurrent callers
		/// never get the same sequence number.
		/// </summary>
		private SequencedEventPayloadStructure<TEventType> createEventStructureAndAddToBuffer(TEventType eventPayload, DateTimeOffset eventTime)
		{
			lock (_eventList)
			{
				SequencedEventPayloadStructure<TEventType> e = new SequencedEventPayloadStructure<TEventType>()
				{
					Time = eventTime,
					Properties = eventPayload,
					SequenceNumber = _sequenceId
				};

				_eventList.Add(e);

				// Example with bufferSize 10: the eleventh event makes Count 11, so event 1 is
				// dropped and events 2 to 11 remain; with bufferSize 0 each event is removed right
				// after being added.
				if (_eventList.Count > _bufferSize)
				{
					_eventList.RemoveAt(0);
				}

				_sequenceId++;
				return e;
			}
		}

		private string EventListRequestReceived(string request)
		{
			lock (_eventList)
			{
				// Serializing inside the lock keeps the list from changing while it is enumerated.
				return JsonSerializer.Serialize(_eventList, SystemTextOptions.Options);
			}
		}

		private void NetworkConnetionStatusChanged(object sender, bool connected)
		{
			// With an empty buffer nothing is republished.
			if (connected && _eventList.Count > 0)
			{
				SequencedEventPayloadStructure<TEventType> lastPayload = _eventList.Last();
				_serverCommunicator.Publish(LibraryName, ObjectName, JsonSerializer.Serialize(lastPayload, SystemTextOptions.Options));
			}
		}
	}
}
