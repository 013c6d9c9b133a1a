namespace Framework.Common;

/// <summary>
/// The value a service returns for an operation.
/// </summary>
public class Result<T>
{
    public T Value { get; set; }
}
