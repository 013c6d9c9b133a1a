namespace Framework.Common;

/// <summary>
/// The value of an operation that has no result.
/// </summary>
public sealed class Nothing
{
    public static readonly Nothing None = new();

    private Nothing()
    {
    }
}
