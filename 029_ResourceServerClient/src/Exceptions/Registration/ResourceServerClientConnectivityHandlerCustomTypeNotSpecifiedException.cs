/*
 * Exception with a fixed message stating that no custom connectivity handler type was specified.
 */
using System;

namespace ResourceServer.Client.Exceptions.Registration
{
    public class ResourceServerClientConnectivityHandlerCustomTypeNotSpecifiedException : Exception
    {
        public ResourceServerClientConnectivityHandlerCustomTypeNotSpecifiedException() :
            base("Resource Server Client connectivity handler custom type is not specified.")
        {

        }
    }
}
