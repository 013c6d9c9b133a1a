/*
 * Exposes a typed request/response command: Initialize or InitializeAsync stores the handler
 * delegate and the communicator, then registers ExecuteServiceCommand as the responder for
 * LibraryName/ObjectName. Each incoming request string is deserialized into TParameterType and
 * passed to the stored delegate, and the delegate's return value is serialized back as the reply.
 * One of the initializers must run before requests can be answered.
 */
using Framework.Json.SystemText;

using ServiceInteractions.Domain.Communicator;
using ServiceInteractions.Domain.ServiceTypes.ServiceTypePayloads;

using Serilog;

using System;
using System.Text.Json;
using System.Threading.Tasks;

namespace ServiceInteractions.Domain.ServiceTypes.Server {
	public class ServerServiceCommand<TParameterType, TReturnValueType> : ServerServiceTypeBase {
		public ServerServiceCommand ( string libraryName, string objectName ) : base(libraryName, objectName) {
		}

		/// <summary>
		/// Signature of the handler supplied by the host; whatever it returns becomes the JSON
		/// reply.
		/// </summary>
		public delegate TReturnValueType ServiceCommand ( TParameterType parameter );

		private ServiceCommand _serviceCommand;

		public void Initialize ( IServiceServerCommunicator communicator, ServiceCommand serviceCommand ) {
			// The delegate is stored before registering, so a request that arrives as soon as the
			// responder is registered already finds it set.
			_serviceCommand = serviceCommand;
			_serverCommunicator = communicator;
			_serverCommunicator.RegisterResponder(LibraryName, ObjectName, ExecuteServiceCommand, false);
		}

		public async Task InitializeAsync(IServiceServerCommunicator communicator, ServiceCommand serviceCommand) {
			_serviceCommand = serviceCommand;
			_serverCommunicator = communicator;
			await _serverCommunicator.RegisterResponderAsync(LibraryName, ObjectName, ExecuteServiceCommand, false);
		}

		/// <summary>
		/// Execute the service command, this is the responder endpoint for the command.
		/// </summary>
		/// <returns>The serialized result of the service command.</returns>
		/// <param name="request">Request.</param>
		private string ExecuteServiceCommand ( string request ) {
			try {
				//parse the request
				TParameterType args = JsonSerializer.Deserialize<TParameterType>(request, SystemTextOptions.Options);

				//Execute the service command and convert it's returned values to json for return to the requester
				return JsonSerializer.Serialize(_serviceCommand ( args ), SystemTextOptions.Options);
			}
			catch ( JsonException ex ) {
				// A parse failure replies with an empty string, whereas any other exception,
				// including one thrown by the delegate, replies with a serialized failure
				// SimpleResponse.
				Log.Warning ( ex, "ServerServiceCommand {LibraryName}/{ObjectName}: Could not parse Command parameter: {request}", LibraryName, ObjectName, request );
				return String.Empty;
			}
			catch ( Exception ex ) {
				Log.Error ( ex, "ServerServiceCommand {LibraryName}/{ObjectName} exception caught for command: {request}", LibraryName, ObjectName, request );
				return JsonSerializer.Serialize(new SimpleResponse{ Success = false }, SystemTextOptions.Options);
			}
		}
	}
}
