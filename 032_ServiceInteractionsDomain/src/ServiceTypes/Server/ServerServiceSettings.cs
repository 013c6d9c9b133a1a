/*
 * Serves a settings object for one library/object pair: it holds the current settings, publishes
 * them on each change and on reconnect, and answers requests. Initialize stores the communicator,
 * publishes the initial settings, then registers the responder and subscribes; SetSettings needs
 * that communicator, so it must come after. An Update request raises SettingsChangeRequestReceived
 * with the requested values but leaves the stored settings alone; they change only when
 * SetSettings is called. A Get request returns the stored structure, and every other request type
 * gets Success false.
 */
using Framework.Json.SystemText;
using ServiceInteractions.Domain.Communicator;
using ServiceInteractions.Domain.ServiceTypes.ServiceTypePayloads;
using Serilog;
using System;
using System.Text.Json;
using System.Threading.Tasks;


namespace ServiceInteractions.Domain.ServiceTypes.Server
{
	public class ServerServiceSettings<TSettings> : ServerServiceTypeBase
	{
		public event EventHandler<TSettings> SettingsChangeRequestReceived;

		/// <summary>
		/// Holds default RequestType and Properties until Initialize stores real settings.
		/// </summary>
		private SettingPayloadStructure<TSettings> _currentSettingsRequestStructure = new SettingPayloadStructure<TSettings>();

		public ServerServiceSettings(string libraryName, string objectName) : base(libraryName, objectName)
		{
		}

		public void Initialize(IServiceServerCommunicator communicator, TSettings initialSettings)
		{
			_serverCommunicator = communicator;

			SetSettings(initialSettings);
			_serverCommunicator.RegisterResponder(LibraryName, ObjectName, SettingsRequestReceived);
			_serverCommunicator.ConnectionToNetworkStatusChanged += NetworkConnetionStatusChanged;
		}

		public async Task InitializeAsync(IServiceServerCommunicator communicator, TSettings initialSettings)
		{
			_serverCommunicator = communicator;

			await SetSettingsAsync(initialSettings);
			await _serverCommunicator.RegisterResponderAsync(LibraryName, ObjectName, SettingsRequestReceived);
			_serverCommunicator.ConnectionToNetworkStatusChanged += NetworkConnetionStatusChanged;
		}

		private void NetworkConnetionStatusChanged(object sender, bool connected)
		{
			if (connected)
			{
				_serverCommunicator.Publish(LibraryName, ObjectName, JsonSerializer.Serialize(_currentSettingsRequestStructure, SystemTextOptions.Options));
			}
		}

		private string SettingsRequestReceived(string request)
		{
			SettingPayloadStructure<TSettings> settingsRequestStructure;

			// The request must be JSON for a settings structure, with RequestType written as its
			// enum name.
			settingsRequestStructure = JsonSerializer.Deserialize<SettingPayloadStructure<TSettings>>(request, SystemTextOptions.Options);

			switch (settingsRequestStructure!.RequestType)
			{
				case SettingRequestTypeEnum.Update:
					// Success true is returned after the handlers return, even when nothing is
					// subscribed.
					SettingsChangeRequestReceived?.Invoke(this, settingsRequestStructure.Properties);
					return JsonSerializer.Serialize(new SimpleResponse() { Success = true }, SystemTextOptions.Options);

				case SettingRequestTypeEnum.Get:
					Log.Debug("SettingRequest received for {library} {object}", LibraryName, ObjectName);
					return JsonSerializer.Serialize(_currentSettingsRequestStructure, SystemTextOptions.Options);
			}

			// Current and any unlisted request type end here.
			return JsonSerializer.Serialize(new SimpleResponse() { Success = false }, SystemTextOptions.Options);
		}

		public void SetSettings(TSettings settings)
		{
			// Marked Current, so both publications and Get replies carry that request type.
			_currentSettingsRequestStructure = new SettingPayloadStructure<TSettings>()
				{ RequestType = SettingRequestTypeEnum.Current, Properties = settings };

			_serverCommunicator.Publish(LibraryName, ObjectName, JsonSerializer.Serialize(_currentSettingsRequestStructure, SystemTextOptions.Options));
		}

		public async Task SetSettingsAsync(TSettings settings)
		{
			_currentSettingsRequestStructure = new SettingPayloadStructure<TSettings>()
				{ RequestType = SettingRequestTypeEnum.Current, Properties = settings };

			await _serverCommunicator.Publish(LibraryName, ObjectName, JsonSerializer.Serialize(_currentSettingsRequestStructure, SystemTextOptions.Options));
		}
	}
}
