/*
 * Contract for storing definition strings, looking them up by Guid and listing component
 * references by type.
 */
using Hephaistos.Common.Definitions;
using Hephaistos.Common.Models;

namespace Hephaistos.Common.Interfaces;

public interface IDefinitionLibrary
{
    Task<string> GetDefinition(Guid guid);
    void AddDefinition(string definitionString);
    Task<List<ComponentReference>> GetComponentReferences(HephaistosComponentType componentType);
}
