/*
 * Migration event firing choices; FirePolicyDontFire is 0 and therefore the default.
 */
namespace Telvedor.Settings.Models
{
    public enum MigrationEventFiringPolicy
    {
        FirePolicyDontFire,
        FirePolicyIfVersionOlderThan,
        FirePolicyAllwaysOnMigration
    }
}
