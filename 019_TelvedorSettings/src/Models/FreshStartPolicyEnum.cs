/*
 * Fresh-start choices; NoFreshStart is 0, so it is the default value.
 */
namespace Telvedor.Settings.Models
{
    public enum FreshStartPolicyEnum
    {
        NoFreshStart,
        FreshStartIfVersionOlderThan,
        FreshStartAlways
    }
}
