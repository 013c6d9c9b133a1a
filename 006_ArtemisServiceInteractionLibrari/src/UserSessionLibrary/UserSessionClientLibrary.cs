using ServiceInteractions.Domain.ServiceTypes.Client;
using ServiceInteractions.Domain.Communicator;
using Artemis.ComponentLibrary.Common.Models;

namespace Artemis.ServiceInteractionLibraries.UserSessionLibrary
{
    /// <summary>
    /// Client library for UserSession communication.
    /// Contains all service objects for UserSession testability.
    /// </summary>
    public class UserSessionClientLibrary
    {
        /// <summary>
        /// Login/logout action.
        /// Server receives: LoginActionContract
        /// </summary>
        public ClientServiceAction<LoginActionContract> LoginAction = new ClientServiceAction<LoginActionContract>(UserSessionNaming.LibraryName, UserSessionNaming.Objects.LoginAction);

        /// <summary>
        /// Session status.
        /// Server emits: SessionStatusContract
        /// </summary>
        public ClientServiceState<SessionStatusContract> SessionStatus = new ClientServiceState<SessionStatusContract>(UserSessionNaming.LibraryName, UserSessionNaming.Objects.SessionStatus);

        /// <summary>
        /// Initializes all service objects with the communicator.
        /// </summary>
        /// <param name="communicator">The service client communicator.</param>
        public void InitializeWithCommunicator(IServiceClientCommunicator communicator)
        {
            // The client objects take no initial value; their state comes from the server under
            // the same library and object names.
            LoginAction.Initialize(communicator);
            SessionStatus.Initialize(communicator);
        }
    }

    /// <summary>
    /// Contract for session status state.
    /// </summary>
    public class SessionStatusContract
    {
        /// <summary>
        /// LoggedIn tells whether a session is active; SessionData holds the details of that
        /// session.
        /// </summary>
        public bool LoggedIn { get; set; }
        /// <summary>
        /// Check LoggedIn before reading this, because the server controls its content while no one
        /// is logged in.
        /// </summary>
        public UserSessionInformation SessionData { get; set; }
    }
}
