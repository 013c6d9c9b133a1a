/*
 * Background light settings: active by default, with an intensity of 41.
 */
namespace RangeDevices.Common.ProjectSettings;

public class TargetLightSettings
{
    public bool BGLightActive { get; set; } = true;
    public int BGLightIntensity { get; set; } = 41;
}
