/*
 * Exception whose parameterless constructor always sets one fixed message about a duplicate
 * UserId.
 */
using System;

namespace ResourceServer.Common.Exceptions;

public class DuplicateUserIdInOrganizationException : Exception
{
    public DuplicateUserIdInOrganizationException() : base("UserId exist in organization")
    {
    }
}
