/*
 * Connectivity handler that reports refused connections to the process-wide BravorioErrorHandler
 * under the resource-server connection error code. On a later successful connection it clears that
 * code, but only if it is currently raised.
 */
using System;
using Artemis.Common.Exceptions;
using Telvedor.ErrorHandling;
using ResourceServer.ServiceInteractionLibrary;

namespace ResourceServer.Client.Services
{
    /// <summary>
    /// Reports failures to the shared BravorioErrorHandler and clears the error on the next success.
    /// </summary>
    public class ResourceServerBravorioErrorBasedClientConnectivityHandler : IResourceServerClientConnectivityHandler
    {
        private readonly BravorioErrorHandler _bravorioErrorHandler;

        public ResourceServerBravorioErrorBasedClientConnectivityHandler()
        {
            // Uses the shared singleton, so raised errors are visible application-wide.
            _bravorioErrorHandler = BravorioErrorHandler.GetInstance();
        }
        public void HandleConnectionRefused(Exception exception = null)
        {
            _bravorioErrorHandler.RaiseError(new BravorioRaisedError
            {
                BravorioErrorCode = BravorioErrorCodes.CouldNotEstablishConnectionToResourceServer,
                Exception = exception,
                CustomDescription = "Could not establish connection to Resource Server"
            }, true);
        }

        public void HandleConnectionEstablished()
        {
            // The check avoids clearing an error that is not raised, making repeated success calls
            // harmless.
            if (_bravorioErrorHandler.ErrorIsCurrentlyRaised(BravorioErrorCodes.CouldNotEstablishConnectionToResourceServer))
            {
                _bravorioErrorHandler.ClearError(BravorioErrorCodes.CouldNotEstablishConnectionToResourceServer);
            }
        }
    }
}
