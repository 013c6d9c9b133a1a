/*
 * Exception for starting an active connection; it carries only a message to its base type.
 */
namespace RangeOperations.Common.Exceptions;

public class StartActiveConnectionException : RangeOperationsException
{
    public StartActiveConnectionException(string message) : base(message)
    {
    }
}
