using Hephaistos.Common.Definitions;

namespace Hephaistos.Common.Models;

/// <summary>
///     a lazy loaded light ComponentDefinition, mainly because we do not have to parse the huge ComponentData on load as
///     JObject, only on request
/// </summary>
public class ComponentDefinitionHeader
{
	public Guid Id { get; set; } = Guid.Empty;
	public Guid TemplateId { get; set; } = Guid.Empty;

	/// <summary>
	/// Guid.Empty means no template; any other id marks a template-based component.
	/// </summary>
	public bool UsesTemplate => TemplateId != Guid.Empty;
	public string ClassName { get; set; } = string.Empty;
	public string Version { get; set; } = string.Empty;
	public string MinimumComponentVersion { get; set; } = string.Empty;
	public string Name { get; set; } = string.Empty;
	public HephaistosComponentType ComponentType { get; set; }
	public List<string> ComponentTypeSupportedFilters { get; set; } = new();
	public List<ComponentDefinitionTag> Tags { get; set; } = new();

	/// <summary>
	/// Returns only the tag values, dropping categories; duplicates stay.
	/// </summary>
	public List<string> GetTagValues()
	{
		return Tags.Select(t => t.Value).ToList();
	}
}
