/*
 * Names the TargetEffectGenerator library and its two objects, one for effect settings and one for
 * setting effects, as const strings, each tagged with CreateDefinitionFile.
 */
using ServiceInteractionLibraryInformation;

namespace RangeDevices.MinionSupport.ServiceInteractionLibraries.TargetEffectGenerator
{
    public static class TargetEffectGeneratorNaming
    {
        [CreateDefinitionFile]
        public const string LibraryName = "TargetEffectGenerator";

        public static class Objects
        {
            [CreateDefinitionFile]
            public const string TargetEffectSettings = "TargetEffectSettings";

            [CreateDefinitionFile]
            public const string SetTargetEffects = "SetTargetEffects";
        }
    }
}
