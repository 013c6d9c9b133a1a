/*
 * Serves a state value directly on a messaging client topic rather than through the communicator
 * base class. The constructor starts initialization and stores the task in Initialisation for
 * callers to await. Initialization publishes the initial state, subscribes to connectivity changes
 * and then creates a responder on a derived request topic that answers with the current state. On
 * reconnect the stored state is published again, and Dispose or DisposeAsync unsubscribe and
 * release the responder.
 */
using Framework.Json.SystemText;
using ServiceInteractions.Domain.ServiceTypes.ServiceTypePayloads;
using NorroZa.Common.Interfaces;
using System;
using System.Text.Json;
using System.Threading.Tasks;

namespace ServiceInteractions.Domain.ServiceTypes.Server
{
	public class SimpleServiceStateServer<TState> : IAsyncDisposable, IDisposable
	{
		private readonly string _topic;
		private readonly INorroZaClient _messagingClient;
		/// <summary>
		/// Stays null until CreateResponder completes inside InitializeAsync.
		/// </summary>
		private INorroZaResponder _messagingResponder;
		public Task Initialisation;
		private StatePayloadStructure<TState> _currentStateRequestStructure = new StatePayloadStructure<TState>();

		public SimpleServiceStateServer(INorroZaClient messagingClient, string topic, TState initialState)
		{
			_topic = topic;
			_messagingClient = messagingClient;
			// The constructor does not wait, so any exception from initialization surfaces only
			// when Initialisation is awaited.
			Initialisation = InitializeAsync(initialState);
		}

		public async Task InitializeAsync(TState initialState)
		{
			await SetStateAsync(initialState, DateTimeOffset.Now);
			_messagingClient.ConnectivityChanged += NetworkConnectionStatusChanged;
			_messagingResponder = await _messagingClient.CreateResponder(
				_topic.Replace("/information/", "/request/"),
				request => Task.FromResult(StateRequestReceived(request)));
		}

		private void NetworkConnectionStatusChanged(object sender, bool connected)
		{
			if (connected)
			{
				_messagingClient.Publish(_topic, JsonSerializer.Serialize(_currentStateRequestStructure, SystemTextOptions.Options));
			}
		}

		private string StateRequestReceived(string request)
		{
			return JsonSerializer.Serialize(_currentStateRequestStructure, SystemTextOptions.Options);
		}

		public void SetState(TState state, DateTimeOffset changeTime)
		{
			_currentStateRequestStructure = new StatePayloadStructure<TState> { Time = changeTime, Properties = state };

			_messagingClient.Publish(_topic, JsonSerializer.Serialize(_currentStateRequestStructure, SystemTextOptions.Options));
		}

		public async Task SetStateAsync(TState state, DateTimeOffset changeTime)
		{
			_currentStateRequestStructure = new StatePayloadStructure<TState> { Time = changeTime, Properties = state };

			await _messagingClient.Publish(_topic, JsonSerializer.Serialize(_currentStateRequestStructure, SystemTextOptions.Options));
		}

		public ValueTask DisposeAsync()
		{
			_messagingClient.ConnectivityChanged -= NetworkConnectionStatusChanged;
			// If the responder was never created, the default ValueTask is returned, which is
			// already complete.
			return _messagingResponder?.DisposeAsync() ?? default(ValueTask);
		}

		public void Dispose()
		{
			_messagingClient.ConnectivityChanged -= NetworkConnectionStatusChanged;
			_messagingResponder?.Dispose();
		}
	}
}
