/*
 * Declares the client side of service interaction: connection and network status with change
 * events, subscribing to published objects by library and object name, and request-response calls,
 * one of which takes a timeout.
 */
using System;
using System.Threading.Tasks;

namespace ServiceInteractions.Domain.Communicator
{
    public interface IServiceClientCommunicator : IDisposable, IAsyncDisposable
    {
        bool Connected { get; }
        event EventHandler<bool> ConnectivityChanged;
        bool ConnectedToNetwork { get; }
        event EventHandler<bool> ConnectionToNetworkStatusChanged;

        void Subscribe(string libraryName, string objectName, Action<string> callback);
        void RequestResponse(string libraryName, string objectName, string payload, Action<string> callback);
        Task RequestResponseAsync(string libraryName, string objectName, string payload, Action<string> callback, TimeSpan timeout);
    }
}
