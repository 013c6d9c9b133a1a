/*
 * Serves field test requests. Initialize stores the communicator and the test information, then
 * registers HandleFieldTestRequest as the responder for LibraryName/ObjectName. A broadcast
 * request publishes the information under "started", raises FieldTestRequestReceived, and then
 * publishes it under "finished". A specific request replies with an empty string.
 */
using Framework.Json.SystemText;

using ServiceInteractions.Domain.Communicator;
using ServiceInteractions.Domain.ServiceTypes.ServiceTypePayloads;

using System;
using System.Text.Json;

namespace ServiceInteractions.Domain.ServiceTypes.Server {
	public class ServerServiceFieldTest : ServerServiceTypeBase {
		private ServiceFieldTestInformation _information;

		public ServerServiceFieldTest ( string libraryName, string objectName ) : base(libraryName, objectName) {
		}

		public event EventHandler FieldTestRequestReceived;

		/// <summary>
		/// Initialize the specified information and communicator.
		/// </summary>
		/// <param name="information">Information.</param>
		/// <param name="communicator">Communicator.</param>
		public void Initialize ( IServiceServerCommunicator communicator, ServiceFieldTestInformation information ) {
			_serverCommunicator = communicator;
			_information = information;
			_serverCommunicator.RegisterResponder(LibraryName, ObjectName, HandleFieldTestRequest, true);
		}

		/// <summary>
		/// Handles an incoming field test request.
		/// </summary>
		/// <returns>The response to the field test request.</returns>
		/// <param name="request">Request.</param>
		private string HandleFieldTestRequest ( string request ) {
			FieldTestPayloadStructure incomingRequest = JsonSerializer.Deserialize<FieldTestPayloadStructure>(request, SystemTextOptions.Options);

			// Request types other than Broadcast and Specific throw NotImplementedException out of
			// the responder.
			switch ( incomingRequest.RequestType ) {
			case FieldTestRequestType.Broadcast:
				OnBroadcastFieldTestRequest ( );
				// The empty reply is returned only after the started, handler and finished
				// sequence has completed.
				return string.Empty;

			case FieldTestRequestType.Specific:
				return OnSpecificFieldTestRequest ( );

			default:
				throw new NotImplementedException ( );
			}
		}

		private string OnSpecificFieldTestRequest ( ) {
			return string.Empty;
		}

		/// <summary>
		/// Raises the broadcast field test request event.
		/// </summary>
		private void OnBroadcastFieldTestRequest ( ) {
			try {
				NotifyFieldTestStarted ( );
				FieldTestRequestReceived?.Invoke ( this, EventArgs.Empty );
			}
			catch ( Exception ) {
			}
			finally {
				// Because this sits in finally, the finished notice is still published when the
				// started publish or a subscriber throws.
				NotifyFieldTestFinished ( );
			}
		}

		private void NotifyFieldTestStarted ( ) {
			// The fixed name "started" takes the place of ObjectName, so this notice is not
			// published under the object's own name.
			_serverCommunicator.Publish(LibraryName, "started", JsonSerializer.Serialize(_information, SystemTextOptions.Options));
		}

		private void NotifyFieldTestFinished ( ) {
			_serverCommunicator.Publish(LibraryName, "finished", JsonSerializer.Serialize(_information, SystemTextOptions.Options));
		}
	}
}
