namespace Artemis.Common.ProjectSettings;

/// <summary>
/// Settings file /ProjectSettings/ArtemisCommonSettings.json.
/// </summary>
public sealed class ArtemisCommonSettings
{
    /// <summary>
    /// -1 is the default when no device is chosen.
    /// </summary>
    public int DeviceIndex { get; set; } = -1;
}
