/*
 * Exception with a fixed message stating that no connectivity handler was specified.
 */
using System;

namespace ResourceServer.Client.Exceptions.Registration
{
    public class ResourceServerClientConnectivityHandlerNotSpecifiedException : Exception
    {
        public ResourceServerClientConnectivityHandlerNotSpecifiedException() :
            base("Resource Server Client connectivity handler is not specified.")
        {

        }
    }
}
