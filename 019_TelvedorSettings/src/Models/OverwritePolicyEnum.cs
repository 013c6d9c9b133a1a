/*
 * Overwrite choices used during migration; OwPolicyNoOverwrite is 0 and therefore the default.
 */
namespace Telvedor.Settings.Models
{
    public enum OverwritePolicyEnum
    {
        OwPolicyNoOverwrite,
        OwPolicyOverwriteIfVersionOlderThan,
        OwPolicyOverwriteAlways,
        OwPolicyOverwriteIfDefault,
        OwPolicyCustomAction
    }
}
