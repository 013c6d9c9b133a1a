/*
 * Setup request payload; the strings default to empty, CorrelationId defaults to Guid.Empty, and
 * both flags default to false.
 */
namespace Hephaistos.Common.Models.EventPayloads;

public class SetupComponentPayload
{
    public string SetupDefinition { get; set; } = string.Empty;
    public bool SetupDefaultComponent { get; set; }
    public string BackupData { get; set; } = string.Empty;
    public Guid CorrelationId { get; set; } = Guid.Empty;
    public bool Suspendable {  get; set; }
}
