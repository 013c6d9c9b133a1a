/*
 * Mirrors a server-side settings object on the client. Initialize subscribes to change
 * notifications and sends a Get request. Both the notifications and the Get reply are parsed by
 * SettingsChangeReceived, which replaces CurrentSettings and raises SettingsChanged.
 * ChangeSettings sends an Update request whose reply is only logged, so CurrentSettings changes
 * only when a payload reaches SettingsChangeReceived. A Get is repeated whenever the communicator
 * reports a reconnect.
 */
using System;
using System.Text.Json;
using Framework.Json.SystemText;
using ServiceInteractions.Domain.Communicator;
using ServiceInteractions.Domain.ServiceTypes.ServiceTypePayloads;
using Serilog;

namespace ServiceInteractions.Domain.ServiceTypes.Client;

public class ClientServiceSettings<TSettingsType> : ClientServiceTypeBase
{
    public TSettingsType CurrentSettings { get; private set; }
    public event EventHandler<TSettingsType> SettingsChanged;

    public ClientServiceSettings(string libraryName, string objectName) : base(libraryName, objectName)
    {
        // Starts from a fresh instance so CurrentSettings has a value before the first reply. A
        // reference type without a public parameterless constructor makes Activator throw here.
        CurrentSettings = Activator.CreateInstance<TSettingsType>();
    }

    #region UserFunctions

    public override void Initialize(IServiceClientCommunicator communicator)
    {
        _clientCommunicator = communicator;
        _clientCommunicator.Subscribe(LibraryName, ObjectName, SettingsChangeReceived);
        var payload = new SettingPayloadStructure<TSettingsType>() { RequestType = SettingRequestTypeEnum.Get };
        _clientCommunicator.RequestResponse(LibraryName, ObjectName, JsonSerializer.Serialize(payload, SystemTextOptions.Options), SettingsChangeReceived);
        _clientCommunicator.ConnectionToNetworkStatusChanged += NetworkConnectionStatusChanged;
    }

    public void Refresh()
    {
        var payload = new SettingPayloadStructure<TSettingsType>() { RequestType = SettingRequestTypeEnum.Get };
        _clientCommunicator.RequestResponse(LibraryName, ObjectName, JsonSerializer.Serialize(payload, SystemTextOptions.Options), SettingsChangeReceived);
    }

    #endregion

    private void NetworkConnectionStatusChanged(object? sender, bool connected)
    {
        if (connected)
            Refresh();
    }

    /// <summary>
    /// Handles both pushed changes and Get replies. Properties from the payload is assigned
    /// unconditionally and then passed to SettingsChanged.
    /// </summary>
    private void SettingsChangeReceived(string payload)
    {
        var settingObject = JsonSerializer.Deserialize<SettingPayloadStructure<TSettingsType>>(payload, SystemTextOptions.Options);
        CurrentSettings = settingObject.Properties;
        SettingsChanged?.Invoke(this, CurrentSettings);
    }

    public void ChangeSettings(TSettingsType newSettings)
    {
        var payload = new SettingPayloadStructure<TSettingsType>() { RequestType = SettingRequestTypeEnum.Update, Properties = newSettings };
        // The reply goes to a handler that only logs it, so local state is not updated from this
        // call.
        _clientCommunicator.RequestResponse(LibraryName, ObjectName, JsonSerializer.Serialize(payload, SystemTextOptions.Options), SetSettingResponseReceived);
    }

    private void SetSettingResponseReceived(string payload)
    {
        Log.Debug("SetSettings Answer = {payload} for ServiceSetting {Library}/{ServiceName}", payload, LibraryName, ObjectName);
    }
}
