/*
 * Base for client service types. It holds the library and object names that address a service,
 * plus the communicator that each subclass's Initialize stores before use.
 */
using ServiceInteractions.Domain.Communicator;

namespace ServiceInteractions.Domain.ServiceTypes.Client;

public abstract class ClientServiceTypeBase
{
    protected IServiceClientCommunicator _clientCommunicator;
    public string LibraryName { get; }
    public string ObjectName { get; }

    public ClientServiceTypeBase(string libraryName, string objectName)
    {
        LibraryName = libraryName;
        ObjectName = objectName;
    }

    public abstract void Initialize(IServiceClientCommunicator communicator);
}
