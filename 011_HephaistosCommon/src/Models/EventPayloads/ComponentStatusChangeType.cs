/*
 * Status change kinds; Initialized is zero, so it is the default.
 */
namespace Hephaistos.Common.Models.EventPayloads;

public enum ComponentStatusChangeType
{
    Initialized,
    Finalized,
    Suspended,
    CorrelationIdSet
}
