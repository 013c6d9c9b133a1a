/*
 * Exception type that forwards a caller-supplied message unchanged to the base Exception.
 */
using System;

namespace ResourceServer.Common.Exceptions;

public class ResourceServerClientException : Exception
{
    public ResourceServerClientException(string message) : base(message)
    {

    }
}
