/*
 * Holds a tenant id and identifier string alongside two further Guid ids; it contains no logic.
 */
namespace Artemis.ComponentLibrary.Common.Models
{
    public class AthleteIdentifier
    {
        public Guid TenantId { get; set; }

        public string Identifier { get; set; }

        public Guid PlannedId { get; set; }

        public Guid RunningId { get; set; }
    }
}
