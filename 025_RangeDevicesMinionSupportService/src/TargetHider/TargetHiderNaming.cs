/*
 * Names the TargetHider library and its four objects, for settings, state, move info and actions,
 * as const strings, each tagged with CreateDefinitionFile.
 */
using ServiceInteractionLibraryInformation;

namespace RangeDevices.MinionSupport.ServiceInteractionLibraries.TargetHider
{
    public static class TargetHiderNaming
    {
        [CreateDefinitionFile]
        public const string LibraryName = "TargetHider";

        /// <summary>
        /// Each value equals its constant's name exactly, including case.
        /// </summary>
        public static class Objects
        {
            [CreateDefinitionFile]
            public const string TargetHiderSettings = "TargetHiderSettings";

            [CreateDefinitionFile]
            public const string TargetHiderState = "TargetHiderState";

            [CreateDefinitionFile]
            public const string TargetHiderMoveInfo = "TargetHiderMoveInfo";

            [CreateDefinitionFile]
            public const string TargetHiderAction = "TargetHiderAction";
        }
    }
}
