using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Telvedor.Settings.Models;

/// <summary>
/// Class SettingsMigrationBehaviourPolicy.
/// </summary>
public class SettingsMigrationBehaviourPolicy
{
    /// <summary>
    /// Gets or sets the key.
    /// </summary>
    /// <value>The key.</value>
    public string Key { get; set; } = string.Empty;

    /// <summary>
    /// Gets or sets the overwrite policy.
    /// </summary>
    /// <value>The overwrite policy.</value>
    [JsonConverter(typeof(StringEnumConverter))]
    public OverwritePolicyEnum OverwritePolicy { get; set; }

    /// <summary>
    /// Gets or sets the apply if version older than.
    /// </summary>
    /// <value>The apply if version older than.</value>
    public string ApplyIfVersionOlderThan { get; set; } = string.Empty;

    /// <summary>
    /// Gets or sets a value indicating whether [delete from customer setting].
    /// </summary>
    /// <value><c>true</c> if [delete from customer setting]; otherwise, <c>false</c>.</value>
    public bool DeleteFromCustomerSetting { get; set; }

    /// <summary>
    /// Gets or sets the custom action.
    /// </summary>
    /// <value>The custom action.</value>
    public string CustomAction { get; set; } = string.Empty;
}
