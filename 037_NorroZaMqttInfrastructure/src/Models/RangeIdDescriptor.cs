/*
 * Holds a range id and a full range name, both starting as empty strings rather than null.
 */
using JetBrains.Annotations;

namespace NorroZa.Mqtt.Infrastructure.Models;

[UsedImplicitly]
public class RangeIdDescriptor
{
    public string RangeId { get; set; } = string.Empty;
    public string FullRangeName { get; set; } = string.Empty;
}
