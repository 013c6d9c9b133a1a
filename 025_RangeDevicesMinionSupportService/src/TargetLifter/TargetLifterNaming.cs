/*
 * Names the TargetLifter library and its four objects, for positions, state, actions and move
 * info, as const strings, each tagged with CreateDefinitionFile.
 */
using ServiceInteractionLibraryInformation;

namespace RangeDevices.MinionSupport.ServiceInteractionLibraries.TargetLifter
{
    public static class TargetLifterNaming
    {
        [CreateDefinitionFile]
        public const string LibraryName = "TargetLifter";

        /// <summary>
        /// Each value equals its constant's name exactly, including case.
        /// </summary>
        public static class Objects
        {
            [CreateDefinitionFile]
            public const string TargetLifterPositions = "TargetLifterPositions";

            [CreateDefinitionFile]
            public const string TargetLifterState = "TargetLifterState";

            [CreateDefinitionFile]
            public const string TargetLifterAction = "TargetLifterAction";

            [CreateDefinitionFile]
            public const string TargetLifterMoveInfo = "TargetLifterMoveInfo";
        }
    }
}
