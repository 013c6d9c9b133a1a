/*
 * Lists target effect kinds; HitFlash, the only member, has value 0.
 */
using RangeDevices.MinionSupport.ServiceInteractionLibraries.TargetEffectGenerator;

namespace RangeDevices.MinionSupport.ServiceInteractionLibraries.TargetEffectGenerator
{
    public enum TargetEffectTypes
    {
        HitFlash
    }
}
