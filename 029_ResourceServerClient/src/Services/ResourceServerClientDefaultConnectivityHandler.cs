/*
 * Connectivity handler that logs failures and remembers them in a flag. After a failure, only the
 * next success logs an information message and resets the flag.
 */
using System;
using ResourceServer.ServiceInteractionLibrary;
using Serilog;

namespace ResourceServer.Client.Services
{
    public class ResourceServerClientDefaultConnectivityHandler : IResourceServerClientConnectivityHandler
    {
        private bool _connectivityErrorRaised = false;

        public void HandleConnectionRefused(Exception exception = null)
        {
            _connectivityErrorRaised = true;
            Log.Logger.Error(exception, "Resource Server Client could not establish connection to Resource Server");
        }

        public void HandleConnectionEstablished()
        {
            // Without this flag every successful call would log a recovery message.
            if (_connectivityErrorRaised)
            {
                _connectivityErrorRaised = false;
                Log.Logger.Information("Resource Server Client successfully established connection to Resource Server");
            }
        }
    }
}
