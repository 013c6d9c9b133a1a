/*
 * Exception type that passes a caller-supplied message straight to the base Exception.
 */
using System;

namespace ResourceServer.Common.Exceptions;

public class ApplyResourceException : Exception
{
    public ApplyResourceException(string message) : base(message)
    {

    }
}
