using Framework.Json.SystemText;

using ServiceInteractions.Domain.Communicator;
using ServiceInteractions.Domain.ServiceTypes.ServiceTypePayloads;

using Serilog;

using System;
using System.Collections.Generic;
using System.Text.Json;
using System.Threading.Tasks;

namespace ServiceInteractions.Domain.ServiceTypes.Server {
	/// <summary>
	/// Receives a replacement action list over the channel and hands it to subscribers through
	/// ActionListChanged, answering each request with a serialized SimpleResponse.
	/// </summary>
	public class ServerServiceAction<TActionType> : ServerServiceTypeBase {
		/// <summary>
		/// Initializes a new instance of the <see cref="ServerServiceAction{TActionType}"/> class.
		/// </summary>
		/// <param name="libraryName">The service library name.</param>
		/// <param name="objectName">The service object name.</param>
		public ServerServiceAction ( string libraryName, string objectName ) : base(libraryName, objectName) {
		}

		/// <summary>
		/// Occurs when action list changed.
		/// </summary>
		public event EventHandler<List<ServiceActionContract<TActionType>>> ActionListChanged;

		/// <summary>
		/// Initialize the specified communicator.
		/// </summary>
		/// <param name="communicator">Communicator.</param>
		public void Initialize ( IServiceServerCommunicator communicator ) {
			_serverCommunicator = communicator;
			// The callback is registered under this library and object name, so a second instance
			// with the same names would compete for the same endpoint.
			_serverCommunicator.RegisterResponder(LibraryName, ObjectName, ActionRequestReceived, true);
		}

		public async Task InitializeAsync(IServiceServerCommunicator communicator) {
			_serverCommunicator = communicator;
			await _serverCommunicator.RegisterResponderAsync(LibraryName, ObjectName, ActionRequestReceived, true);
		}

		/// <summary>
		/// Actions request recieved.
		/// 
		/// This is the responder/callback for the Action endpoint.
		/// </summary>
		/// <returns>The serialized response indicating success or failure.</returns>
		/// <param name="request">Request.</param>
		private string ActionRequestReceived ( string request ) {
			// Every failure path still returns a serialized SimpleResponse with Success false, so
			// the requester always gets parseable JSON back.
			try {
				//Parse the request.
				SetActionsPayloadStructure<TActionType> incomingRequest = JsonSerializer.Deserialize<SetActionsPayloadStructure<TActionType>>(request, SystemTextOptions.Options);

				//invoke the event for the new actions
				ActionListChanged?.Invoke ( this, incomingRequest.Actions );

				//respond back with a simple success message
				return JsonSerializer.Serialize(new SimpleResponse{ Success = true }, SystemTextOptions.Options);
			}
			catch ( JsonException ex ) {
				// A malformed payload is only a warning; the raw request is logged so the bad
				// input can be inspected.
				Log.Warning ( ex, "ServerServiceAction {LibraryName}/{ObjectName}: Could not parse Action Command: {request}", LibraryName, ObjectName, request );
				return JsonSerializer.Serialize(new SimpleResponse{ Success = false }, SystemTextOptions.Options);
			}
			catch ( Exception ex ) {
				// Exceptions thrown by ActionListChanged subscribers also land here, so a failing
				// handler is reported to the requester as Success false.
				Log.Error ( ex, "ServerServiceAction {LibraryName}/{ObjectName} exception caught for request: {request}", LibraryName, ObjectName, request );
				return JsonSerializer.Serialize(new SimpleResponse{ Success = false }, SystemTextOptions.Options);
			}
		}
	}
}
