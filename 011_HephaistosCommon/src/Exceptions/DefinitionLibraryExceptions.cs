/*
 * Two exception types for a definition library: one for when no definition matches a Guid, and one
 * for when the library is not yet initialized. Each has an overload that wraps an inner exception
 * and keeps the same message.
 */
namespace Hephaistos.Common.Exceptions;

public class DefinitionLibraryDefinitionNotFoundException : HephaistosException
{
    public DefinitionLibraryDefinitionNotFoundException(Guid id)
        : base(string.Format("No definition for {0} found", id))
    {
    }
    
    public DefinitionLibraryDefinitionNotFoundException(Guid id, Exception exception)
        : base(string.Format("No definition for {0} found", id), exception)
    {
    }
}

public class DefinitionLibraryDefinitionNotReadyException : HephaistosException
{
    public DefinitionLibraryDefinitionNotReadyException()
        : base("DefinitionLibrary is not yet initialized")
    {
    }
    
    public DefinitionLibraryDefinitionNotReadyException(Exception exception)
        : base("DefinitionLibrary is not yet initialized", exception)
    {
    }
}
