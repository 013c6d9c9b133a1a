namespace Hephaistos.Common.Definitions;

/// <summary>
/// Key names in a component definition JSON; they match the properties of
/// ComponentDefinitionHeader, whose Id is the definition id.
/// </summary>
public static class HephaistosConstants
{
    public const string ComponentType = "ComponentType";
    public const string TemplateId = "TemplateId";
    public const string DefinitionId = "Id";
    public const string Name = "Name";
}
