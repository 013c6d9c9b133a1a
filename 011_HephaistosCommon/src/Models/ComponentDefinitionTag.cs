/*
 * Category and Value string pair; both start as empty strings.
 */
namespace Hephaistos.Common.Models;

public class ComponentDefinitionTag
{
	public string Category { get; set; } = string.Empty;
	public string Value { get; set; } = string.Empty;
}
