using Artemis.Common.DataModels.WeaponInformations;
using ResourceServer.Common.Models;

namespace ResourceServer.Client.Abstractions;

/// <summary>
/// Provides functionalities for retrieval of weapon related data.
/// </summary>
public interface IWeaponDefinitionsResourceArea : IGenericDefinitionResourceArea<Weapon, KeyValuePair<Guid, string>>
{
    /// <summary>
    /// Fetches weapon information.
    /// </summary>
    /// <returns></returns>
    Task<List<Weapon>> GetWeapons();

    /// <summary>
    /// Fetches weapon information for the given category.
    /// </summary>
    /// <param name="category">The category to get weapons for.</param>
    /// <returns>A task containing the weapon list.</returns>
    Task<List<Weapon>> GetWeaponsByCategory(string category);
    
    /// <summary>
    /// Fetches the definition keys of the weapons in the given category as id and text pairs, the
    /// same key type this area passes to its generic base interface, without loading full weapon
    /// records.
    /// </summary>
    Task<MultipleItemsResponse<KeyValuePair<Guid, string>>> GetDefinitionKeysByCategory(string category);
}
