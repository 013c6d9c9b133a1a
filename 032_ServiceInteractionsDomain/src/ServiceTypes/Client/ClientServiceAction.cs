/*
 * Sends a list of actions for one library/object pair to a service through a client communicator,
 * with a callback-based and an awaitable variant. Both build the same payload, marked Overwrite,
 * serialize it to JSON and pass the raw reply to a handler that only writes it to the debug log.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Framework.Json.SystemText;
using ServiceInteractions.Domain.Communicator;
using ServiceInteractions.Domain.ServiceTypes.ServiceTypePayloads;

namespace ServiceInteractions.Domain.ServiceTypes.Client;
using System.Text.Json;
using  Serilog;
public class ClientServiceAction<TActionType>(
    string libraryName,
    string objectName)
    : ClientServiceTypeBase(libraryName, objectName)
{
    public override void Initialize(IServiceClientCommunicator communicator)
    {
        _clientCommunicator = communicator;
    }

    /// <summary>
    /// Expects Initialize to have run first, because the request goes through the communicator
    /// stored there.
    /// </summary>
    public void SetActionList(List<ServiceActionContract<TActionType>> newActions)
    {
        var actionList = new SetActionsPayloadStructure<TActionType>
        {
            RequestType = SetActionsRequestTypeEnum.Overwrite,
            Actions     = newActions
        };
        
        _clientCommunicator.RequestResponse(LibraryName, ObjectName, JsonSerializer.Serialize(actionList, SystemTextOptions.Options), SetActionListResponse);
    }

    public async Task SetActionListAsync(List<ServiceActionContract<TActionType>> newActions, TimeSpan timeout)
    {
        var actionList = new SetActionsPayloadStructure<TActionType>
        {
            RequestType = SetActionsRequestTypeEnum.Overwrite,
            Actions     = newActions
        };
        
         // The timeout is handed to the communicator unchanged, and the reply uses the same
         // logging callback as the non-async path.
         await _clientCommunicator.RequestResponseAsync(LibraryName, ObjectName, JsonSerializer.Serialize(actionList, SystemTextOptions.Options), SetActionListResponse, timeout);

    }

    /// <summary>
    /// Only logs the raw reply, so neither send method returns a result to its caller.
    /// </summary>
    void SetActionListResponse(string payload)
    {
        Log.Debug("{Class} SetActionList Response = {Payload} for ServiceAction {Library}/{ServiceName}", "ClientServiceAction", payload, LibraryName, ObjectName);
    }
}
