/*
 * Two running target speeds, Slow as zero and Fast as one.
 */
namespace Artemis.Common.TypeDefinitions;

public enum RunningTargetSpeed
{
    Slow = 0,
    Fast = 1
}
