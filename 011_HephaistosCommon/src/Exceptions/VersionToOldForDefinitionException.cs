/*
 * Exception that passes its message to the base type unchanged.
 */
namespace Hephaistos.Common.Exceptions;

public class VersionToOldForDefinitionException:HephaistosException
{
    public VersionToOldForDefinitionException(string message) : base(message)
    {
    }
}
