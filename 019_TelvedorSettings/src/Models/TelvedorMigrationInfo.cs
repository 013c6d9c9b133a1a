using System.Collections.Generic;

namespace Telvedor.Settings.Models;

/// <summary>
/// Class TelvedorMigrationInfo.
/// </summary>
public class TelvedorMigrationInfo
{
    /// <summary>
    /// The migration event no customer settings file existed
    /// </summary>
    public static string MigrationEventNoCustomerSettingsFileExisted = "MigrationEventNoCustomerSettingsFileExisted";

    /// <summary>
    /// Gets or sets a value indicating whether this <see cref="TelvedorMigrationInfo"/> has migrated.
    /// </summary>
    /// <value><c>true</c> if this instance has migrated; otherwise, <c>false</c>.</value>
    public bool HasMigrated { get; set; }

    /// <summary>
    /// Gets or sets from version.
    /// </summary>
    /// <value>From version.</value>
    public string FromVersion { get; set; } = string.Empty;

    /// <summary>
    /// Gets or sets the fired migration event ids.
    /// </summary>
    /// <value>The fired migration event ids.</value>
    public List<string> FiredMigrationEventIds { get; set; } = new();
}
