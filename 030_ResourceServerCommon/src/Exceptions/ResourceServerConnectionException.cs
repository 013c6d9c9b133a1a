using System;

namespace ResourceServer.Common.Exceptions;

public class ResourceServerConnectionException : Exception
{
    /// <summary>
    /// The resource server refused the connection.
    /// </summary>
    public ResourceServerConnectionException() : base("The resource server refused the connection")
    {

    }
}
