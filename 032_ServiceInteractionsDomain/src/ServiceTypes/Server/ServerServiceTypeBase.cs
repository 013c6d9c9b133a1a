/*
 * Holds the library and object names that identify a served object, plus the communicator that
 * derived types set during initialization.
 */
using ServiceInteractions.Domain.Communicator;

namespace ServiceInteractions.Domain.ServiceTypes.Server
{
	public abstract class ServerServiceTypeBase
	{
		protected IServiceServerCommunicator _serverCommunicator;
		
		public string LibraryName { get; }
		public string ObjectName { get; }

		public ServerServiceTypeBase(string libraryName, string objectName)
		{
			LibraryName = libraryName;
			ObjectName = objectName;
		}
	}
}
