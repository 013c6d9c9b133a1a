/*
 * Per-lane behavior options. The defaults are popup target hiding, ricochets treated as misses and
 * a 120-second cross-shot indication.
 */
using System.Text.Json.Serialization;

using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Artemis.Common.ProjectSettings;

/// <summary>
/// Settings file /ProjectSettings/LaneBehaviorSettings.json.
/// </summary>
public sealed class LaneBehaviorSettings
{
    /// <summary>
    /// With both attributes, Newtonsoft and System.Text.Json each write the enum as its name rather
    /// than a number.
    /// </summary>
    [Newtonsoft.Json.JsonConverter(typeof(StringEnumConverter))]
    [System.Text.Json.Serialization.JsonConverter(typeof(JsonStringEnumConverter))]
    public TargetHidingKind TargetHidingKind { get; set; } = TargetHidingKind.Popup;

    public bool TreatRicochetLikeMisses { get; set; } = true;

    public int CrossShotIndicationTimeInSeconds { get; set; } = 120;
}
