/*
 * Stands in for a server communicator without any network. It reports itself as always connected
 * and logs publish and responder-registration calls at debug level. Each asynchronous call
 * completes at once without sending or registering anything.
 */
using System;
using System.Threading.Tasks;
using Serilog;

namespace ServiceInteractions.Domain.Communicator;

public class ServiceServerCommunicatorDummy : IServiceServerCommunicator
{
    /// <summary>
    /// Fixed to true. No code in this class raises the status event below, so its subscribers get
    /// no notifications from this communicator.
    /// </summary>
    public bool ConnectedToNetwork { get => true; }
    public event EventHandler<bool>? ConnectionToNetworkStatusChanged;
    public void Dispose()
    {
    }

    public ValueTask DisposeAsync()
    {
        return new ValueTask(Task.CompletedTask);
    }

    public Task Publish(string libraryName, string objectName, string payload)
    {
        Log.Debug("ServiceServerCommunicatorDummy.Publish for: " + libraryName + "/" + objectName);
        return Task.FromResult(true);
    }

    public void RegisterResponder(string libraryName, string objectName, IServiceServerCommunicator.HandleRequestFunction responder,
        bool addAdditionalBroadcastResponder)
    {
        Log.Debug("ServiceServerCommunicatorDummy register responder for: " + libraryName + "/" + objectName);
    }

    public Task RegisterResponderAsync(string libraryName, string objectName,
        IServiceServerCommunicator.HandleRequestFunction? responder,
        bool addAdditionalBroadcastResponder)
    {
        return Task.FromResult(true);
    }
}
