/*
 * Contract for building components from a definition Guid or a definition string; an optional
 * resolver maps class names to Types.
 */
namespace Hephaistos.Common.Interfaces;

public interface IHephaistosComponentFactory
{
    delegate Type GetTypeResolver(string className);
    Task<IHephaistosComponent> CreateComponent(Guid guid, GetTypeResolver? typeResolver = null);

    Task<IHephaistosComponent> CreateComponent(string definition, GetTypeResolver? typeResolver = null);
    Task<string> GetTemplateRecursive(Guid templateGuid, string definitionString);
}
