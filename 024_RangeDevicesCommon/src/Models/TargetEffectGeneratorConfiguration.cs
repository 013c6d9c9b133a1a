/*
 * Two independent flags for a target effect generator; both default to false.
 */
namespace RangeDevices.Common.Models;

public class TargetEffectGeneratorConfiguration
{
    public bool Enabled { get; set; }
    public bool ReturnFireActive { get; set; }
}
