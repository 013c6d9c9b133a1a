using System;
using System.Threading.Tasks;

namespace ServiceInteractions.Domain.Communicator
{
    public interface IServiceServerCommunicator : IDisposable, IAsyncDisposable
    {
        bool ConnectedToNetwork { get; }
        event EventHandler<bool> ConnectionToNetworkStatusChanged;

        Task Publish(string libraryName, string objectName, string payload);

        /// <summary>
        /// Takes the raw request JSON and returns reply JSON; "Name" is set on replies that are
        /// objects.
        /// </summary>
        delegate string HandleRequestFunction(string request);

        /// <summary>
        /// The flag adds a position-filtered broadcast subscription for the library, created once
        /// per library.
        /// </summary>
        void RegisterResponder(string libraryName, string objectName, HandleRequestFunction responder, bool addAdditionalBroadcastResponder = false);
        Task RegisterResponderAsync(string libraryName, string objectName, HandleRequestFunction responder, bool addAdditionalBroadcastResponder = false);
    }
}
