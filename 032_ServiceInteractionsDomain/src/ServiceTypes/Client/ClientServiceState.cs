/*
 * Keeps a client-side copy of a service's state for one library/object pair. Initialize subscribes
 * to pushed changes, requests the current state at once with an empty JSON object, and requests it
 * again whenever the connection returns. Every reply or push goes through StateChangeReceived,
 * which replaces CurrentStatus and then raises StateChanged.
 */
using System;
using Framework.Json.SystemText;
using ServiceInteractions.Domain.Communicator;
using ServiceInteractions.Domain.ServiceTypes.ServiceTypePayloads;
using System.Text.Json;

namespace ServiceInteractions.Domain.ServiceTypes.Client;
public class ClientServiceState<TStateType>(
    string libraryName,
    string objectName)
    : ClientServiceTypeBase(libraryName, objectName)
{
    /// <summary>
    /// Assigned only in StateChangeReceived, so it holds whichever reply or push was processed
    /// last.
    /// </summary>
    public StateChangeObject<TStateType> CurrentStatus { get; private set; }

    public event EventHandler<StateChangeObject<TStateType>>? StateChanged;

    public override void Initialize(IServiceClientCommunicator communicator)
    {
        _clientCommunicator = communicator;
        _clientCommunicator.Subscribe(LibraryName, ObjectName, StateChangeReceived);
        // The subscription is made before this request, and replies and pushes share one handler.
        _clientCommunicator.RequestResponse(LibraryName, ObjectName, "{}", StateChangeReceived);
        _clientCommunicator.ConnectionToNetworkStatusChanged += NetworkConnectionStatusChanged;
    }

    public void Refresh()
    {
        _clientCommunicator.RequestResponse(LibraryName, ObjectName, "{}", StateChangeReceived);
    }

    /// <summary>
    /// Disconnects are ignored. On reconnect the state is fetched again so the copy catches up
    /// after an outage.
    /// </summary>
    void NetworkConnectionStatusChanged(object sender, bool connected)
    {
        if(connected)
            Refresh();
    }

    void StateChangeReceived(string payload)
    {
        var statePayload = JsonSerializer.Deserialize<StatePayloadStructure<TStateType>>(payload, SystemTextOptions.Options);

        CurrentStatus = new StateChangeObject<TStateType>
                        {
                            TimeOfChange = statePayload.Time,
                            State        = statePayload.Properties
                        };
        StateChanged?.Invoke(this, CurrentStatus);
    }
}
