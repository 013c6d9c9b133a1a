namespace Artemis.Common.Exceptions;

/// <summary>
/// Raised when face or score box settings name an unknown selector or cannot be read.
/// </summary>
public class FaceDataFactoryException : Exception
{
    public FaceDataFactoryException(string message)
        : base(message)
    {
    }

    public FaceDataFactoryException(string message, Exception inner)
        : base(message, inner)
    {
    }
}
