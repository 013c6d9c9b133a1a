using System.Collections.Generic;

namespace Telvedor.Settings.Models;

/// <summary>
/// Class SettingsUsageBehaviourPolicy.
/// </summary>
public class SettingUsageBehaviourPolicy
{
    /// <summary>
    /// Gets or sets the key.
    /// </summary>
    /// <value>The key.</value>
    public string Key { get; set; } = string.Empty;

    /// <summary>
    /// Gets or sets the special display type.
    /// </summary>
    /// <value>The special display type.</value>
    public string SpecialDisplayType { get; set; } = string.Empty;

    /// <summary>
    /// Gets or sets the modify user groups.
    /// </summary>
    /// <value>The modify user groups.</value>
    public IEnumerable<string> ModifyUserGroups { get; set; } = new List<string>();

    /// <summary>
    /// Gets or sets the factory default.
    /// </summary>
    /// <value>The factory default.</value>
    public object FactoryDefault { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether [requires restart on change].
    /// </summary>
    /// <value><c>true</c> if [requires restart on change]; otherwise, <c>false</c>.</value>
    public bool RequiresRestartOnChange { get; set; } = true;

    /// <summary>
    /// Gets or sets a value indicating whether [do not append to the service collection] (Do not allow write access for plugins via TaskManager for example).
    /// </summary>
    /// <value><c>true</c> if [do not append to the service collection]; otherwise, <c>false</c>.</value>
    public bool DoNotAppendToServiceCollection { get; set; } = false;
}
