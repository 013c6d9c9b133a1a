/*
 * Exception with a fixed message naming UserId, Organization and Name as required fields.
 */
using System;

namespace ResourceServer.Common.Exceptions;

public class RequiredFieldMissingException : Exception
{
    public RequiredFieldMissingException() : base("UserId, Organization, Name are required fields")
    {
        
    }
}
