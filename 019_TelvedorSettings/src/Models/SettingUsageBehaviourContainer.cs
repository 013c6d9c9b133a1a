using System.Collections.Generic;

namespace Telvedor.Settings.Models;

/// <summary>
/// Class SettingsUsageConfig.
/// </summary>
public class SettingUsageBehaviourContainer
{
    /// <summary>
    /// Gets or sets the setting policies.
    /// </summary>
    /// <value>The setting policies.</value>
    public List<SettingUsageBehaviourPolicy> SettingPolicies { get; set; } = new();
}
