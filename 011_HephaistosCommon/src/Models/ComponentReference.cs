namespace Hephaistos.Common.Models;

/// <summary>
///     A ComponentReference is used in Composite, Sequence and FilterSequence to describe a child Component.
///     A ComponentFactory instance is then able to correctly instantiate it.
///     Two ways:
///     1. Component by definition
///     2. Component by template (definitionId and Name)
/// </summary>
public class ComponentReference
{
	public string? Name { get; set; }

	/// <summary>
	/// Guid.Empty means no definition has been assigned.
	/// </summary>
	public Guid DefinitionId { get; set; } = Guid.Empty;
}
