using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Telvedor.Settings.Models;

/// <summary>
/// Class SettingsMigrationConfig.
/// </summary>
public class SettingMigrationBehaviourContainer
{
    /// <summary>
    /// Gets or sets the migrate behaviour policies.
    /// </summary>
    /// <value>The migrate behaviour policies.</value>
    public List<SettingsMigrationBehaviourPolicy> MigrateBehaviourPolicies { get; set; } = new();

    /// <summary>
    /// Gets or sets the migration events.
    /// </summary>
    /// <value>The migration events.</value>
    public List<MigrationEvent> MigrationEvents { get; set; } = new();

    /// <summary>
    /// Gets or sets the fresh start migration behaviour policy.
    /// </summary>
    /// <value>The fresh start migration behaviour policy.</value>
    public FreshStartMigrationBehaviourPolicy FreshStartMigrationBehaviourPolicy { get; set; } = new();
}

/// <summary>
/// Class FreshStartMigrationBehaviourPolicy.
/// </summary>
public class FreshStartMigrationBehaviourPolicy
{
    /// <summary>
    /// Gets or sets the fresh start policy.
    /// </summary>
    /// <value>The fresh start policy.</value>
    [JsonConverter(typeof(StringEnumConverter))]
    public FreshStartPolicyEnum FreshStartPolicy { get; set; }

    /// <summary>
    /// Gets or sets a value indicating that the Policy should only be applied, if customerConfig is older than this version.
    /// </summary>
    /// <value>The apply if version older than.</value>
    public string ApplyIfVersionOlderThan { get; set; } = string.Empty;
}

/// <summary>
/// Class MigrationEvent.
/// </summary>
public class MigrationEvent
{
    /// <summary>
    /// Gets or sets the event identifier.
    /// </summary>
    /// <value>The event identifier.</value>
    public string EventId { get; set; } = string.Empty;

    /// <summary>
    /// Gets or sets the fire policy.
    /// </summary>
    /// <value>The fire policy.</value>
    [JsonConverter(typeof(StringEnumConverter))]
    public MigrationEventFiringPolicy FirePolicy { get; set; }

    /// <summary>
    /// Gets or sets the event will only fired if customerConfig is older than this version.
    /// </summary>
    /// <value>The fire If version older than.</value>
    public string FireIfVersionOlderThan { get; set; } = string.Empty;
}
