/*
 * Exception whose message names the definition Guid that could not be found.
 */
namespace Hephaistos.Common.Exceptions;

public class HephaistosDefinitionNotFoundException:HephaistosException
{
    public HephaistosDefinitionNotFoundException(Guid hephaistosDefinitionId)
        : base($"HephaistosDefinition with id {hephaistosDefinitionId} was not found")
    {
    }
}
