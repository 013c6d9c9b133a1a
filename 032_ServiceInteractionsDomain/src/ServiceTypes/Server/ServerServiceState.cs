/*
 * Serves a state value with its change time for one library/object pair, on the same pattern as
 * the settings server but with no update path. Initialize publishes the initial state stamped with
 * the current time, then registers a responder and subscribes to connectivity changes,
 * republishing the stored state on reconnect. SetState replaces the stored structure and publishes
 * it; it needs the communicator, so Initialize must run first.
 */
using Framework.Json.SystemText;
using ServiceInteractions.Domain.Communicator;
using ServiceInteractions.Domain.ServiceTypes.ServiceTypePayloads;
using NorroZa.Common.Interfaces;
using System;
using System.Text.Json;
using System.Threading.Tasks;

namespace ServiceInteractions.Domain.ServiceTypes.Server
{
	public class ServerServiceState<TState> : ServerServiceTypeBase
	{
		/// <summary>
		/// Default Time and Properties until Initialize sets the first state.
		/// </summary>
		private StatePayloadStructure<TState> _currentStateRequestStructure = new StatePayloadStructure<TState>();

		public ServerServiceState(string libraryName, string objectName) : base(libraryName, objectName)
		{
		}

		public void Initialize(IServiceServerCommunicator communicator, TState initialState)
		{
			_serverCommunicator = communicator;

			SetState(initialState, DateTimeOffset.Now);

			_serverCommunicator.RegisterResponder(LibraryName, ObjectName, StateRequestReceived);
			_serverCommunicator.ConnectionToNetworkStatusChanged += NetworkConnetionStatusChanged;
		}

		public async Task InitializeAsync(IServiceServerCommunicator communicator, TState initialState)
		{
			_serverCommunicator = communicator;

			await SetStateAsync(initialState, DateTimeOffset.Now);
			await _serverCommunicator.RegisterResponderAsync(LibraryName, ObjectName, StateRequestReceived);
			_serverCommunicator.ConnectionToNetworkStatusChanged += NetworkConnetionStatusChanged;
		}

		private void NetworkConnetionStatusChanged(object sender, bool connected)
		{
			if (connected)
			{
				_serverCommunicator.Publish(LibraryName, ObjectName, JsonSerializer.Serialize(_currentStateRequestStructure, SystemTextOptions.Options));
			}
		}

		private string StateRequestReceived(string request)
		{
			// The request text is ignored; every request gets the latest stored state.
			return JsonSerializer.Serialize(_currentStateRequestStructure, SystemTextOptions.Options);
		}

		/// <summary>
		/// The caller supplies changeTime, and it is not compared with the previous one, so an
		/// earlier time is accepted.
		/// </summary>
		public void SetState(TState state, DateTimeOffset changeTime)
		{
			_currentStateRequestStructure = new StatePayloadStructure<TState>() { Time = changeTime, Properties = state };

			_serverCommunicator.Publish(LibraryName, ObjectName, JsonSerializer.Serialize(_currentStateRequestStructure, SystemTextOptions.Options));
		}

		public async Task SetStateAsync(TState state, DateTimeOffset changeTime)
		{
			_currentStateRequestStructure = new StatePayloadStructure<TState>() { Time = changeTime, Properties = state };

			await _serverCommunicator.Publish(LibraryName, ObjectName, JsonSerializer.Serialize(_currentStateRequestStructure, SystemTextOptions.Options));
		}
	}
}
