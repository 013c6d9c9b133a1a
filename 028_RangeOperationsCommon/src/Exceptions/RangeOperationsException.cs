namespace RangeOperations.Common.Exceptions;

/// <summary>
/// Base of the errors reported by range operations.
/// </summary>
public class RangeOperationsException : Exception
{
    public RangeOperationsException(string message) : base(message)
    {
    }
}
