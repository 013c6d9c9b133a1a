/*
 * Pairs a hit-or-miss state with its score text.
 */
using Artemis.Common.TypeDefinitions;

namespace Artemis.Common.DataModels;

public class HitMissInfo
{
    public HitMissStateEnum HitMissState { get; set; }

    public string Score { get; set; } = string.Empty;
}
