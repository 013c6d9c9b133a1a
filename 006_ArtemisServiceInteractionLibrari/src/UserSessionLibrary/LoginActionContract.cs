using System;
using System.Threading.Tasks;
using Artemis.ComponentLibrary.Common.Models;

namespace Artemis.ServiceInteractionLibraries.UserSessionLibrary
{
    /// <summary>
    /// Contract for login/logout action.
    /// Contained in ServiceActionContract payload.
    /// </summary>
    public class LoginActionContract
    {
        /// <summary>
        /// SetSession, ClearSession, SessionExpires, SCloudTokenRenewalFailed and UpdateSession
        /// each change the session differently on the server; see LoginActionType.
        /// </summary>
        public LoginActionType LoginAction { get; set; }
        /// <summary>
        /// This defaults to a new empty object, so senders of ClearSession-type actions do not need
        /// to set it, and it is never null unless assigned.
        /// </summary>
        public UserSessionInformation SessionData { get; set; } = new UserSessionInformation();
        /// <summary>
        /// A flag sent with the login action; it is set per request.
        /// </summary>
        public bool SuppressPredefinedExercise { get; set; }
    }

    /// <summary>
    /// Server library for UserSession.
    /// </summary>
    public class UserSessionServerLibrary
    {
        /// <summary>
        /// Login/logout action.
        /// Server receives: LoginActionContract
        /// </summary>
        public ServiceInteractions.Domain.ServiceTypes.Server.ServerServiceAction<LoginActionContract> LoginAction = new ServiceInteractions.Domain.ServiceTypes.Server.ServerServiceAction<LoginActionContract>(UserSessionNaming.LibraryName, UserSessionNaming.Objects.LoginAction);

        /// <summary>
        /// Session status.
        /// Server emits: SessionStatusContract
        /// </summary>
        public ServiceInteractions.Domain.ServiceTypes.Server.ServerServiceState<SessionStatusContract> SessionStatus = new ServiceInteractions.Domain.ServiceTypes.Server.ServerServiceState<SessionStatusContract>(UserSessionNaming.LibraryName, UserSessionNaming.Objects.SessionStatus);

        /// <summary>
        /// Initializes all service objects with the communicator.
        /// </summary>
        /// <param name="communicator">The service server communicator.</param>
        /// <param name="initialSessionStatus">Initial session status value.</param>
        public void InitializeWithCommunicator(ServiceInteractions.Domain.Communicator.IServiceServerCommunicator communicator, SessionStatusContract initialSessionStatus)
        {
            // Unlike the client, the server supplies the initial session status, which clients
            // receive after they connect.
            LoginAction.Initialize(communicator);
            // initialSessionStatus becomes the first published state, so its LoggedIn value should
            // match the real session at startup.
            SessionStatus.Initialize(communicator, initialSessionStatus);
        }

        /// <summary>
        /// Initializes all service objects with the communicator asynchronously.
        /// </summary>
        /// <param name="communicator">The service server communicator.</param>
        /// <param name="initialSessionStatus">Initial session status value.</param>
        /// <returns>A task representing the asynchronous initialization.</returns>
        public async Task InitializeWithCommunicatorAsync(ServiceInteractions.Domain.Communicator.IServiceServerCommunicator communicator, SessionStatusContract initialSessionStatus)
        {
            // Awaited in sequence, so the action is ready before the session state is published.
            await LoginAction.InitializeAsync(communicator);
            await SessionStatus.InitializeAsync(communicator, initialSessionStatus);
        }
    }
}
