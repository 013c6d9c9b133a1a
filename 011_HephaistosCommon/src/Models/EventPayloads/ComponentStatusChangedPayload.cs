/*
 * Payload that pairs a status change kind with component data held as a string.
 */
namespace Hephaistos.Common.Models.EventPayloads;

public class ComponentStatusChangedPayload
{
    public ComponentStatusChangeType StatusChange {get;set;}
    public string ComponentData { get; set; }
} 
