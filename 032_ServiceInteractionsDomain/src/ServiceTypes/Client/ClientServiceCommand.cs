/*
 * Sends a serialized parameter as a request and returns the deserialized reply. The reply passes
 * back through a shared field that the response callback writes, so a one-slot semaphore lets only
 * one call run at a time.
 */
using System;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using Framework.Json.SystemText;
using ServiceInteractions.Domain.Communicator;
using Serilog;

namespace ServiceInteractions.Domain.ServiceTypes.Client;

public class ClientServiceCommand<TParameterType, TReturnValueType> : ClientServiceTypeBase
{
    private TReturnValueType _returnValue;
    private SemaphoreSlim _executeCommandSemaphore = new SemaphoreSlim(1);

    public ClientServiceCommand(string libraryName, string objectName) : base(libraryName, objectName)
    {
    }

    #region UserFunctionality

    public override void Initialize(IServiceClientCommunicator communicator)
    {
        _clientCommunicator = communicator;
    }

    /// <summary>
    /// Exceptions from serialization, the request or the callback are logged as warnings and
    /// swallowed, so a failure returns default(TReturnValueType). Default is also returned if the
    /// request finishes without invoking the callback.
    /// </summary>
    public async Task<TReturnValueType> ExecuteCommandAsync(TParameterType parameter, TimeSpan timeout)
    {
        await _executeCommandSemaphore.WaitAsync();
        // Cleared so an earlier call's result cannot leak into this one.
        _returnValue = default;
        TReturnValueType returnValue = default;
        try
        {
            var payload = JsonSerializer.Serialize(parameter, SystemTextOptions.Options);
            await _clientCommunicator.RequestResponseAsync(LibraryName, ObjectName, payload, ProcessReturnValue, timeout);
            returnValue = _returnValue;
            Log.Debug("ServiceCommand {LibraryName}/{ObjectName} processed with parameter: {@Parameter} returnValue: {@ReturnValue}", LibraryName, ObjectName, parameter, returnValue);
        }
        catch (Exception e)
        {
            Log.Warning("Processing of ServiceCommand {LibraryName}/{ObjectName} excepted with exception: {ExceptionMessage}", LibraryName, ObjectName, e.Message);
        }
        _executeCommandSemaphore.Release();
        return returnValue;
    }

    /// <summary>
    /// Runs as the response callback inside RequestResponseAsync and sets the field that
    /// ExecuteCommandAsync reads afterwards.
    /// </summary>
    private void ProcessReturnValue(string payload)
    {
        _returnValue = JsonSerializer.Deserialize<TReturnValueType>(payload);
    }

    #endregion
}
