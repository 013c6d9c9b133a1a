/*
 * Names the TargetChanger library and its four objects, covering changer state, actions, move info
 * and slot assignment, as const strings, each tagged with CreateDefinitionFile.
 */
using ServiceInteractionLibraryInformation;

namespace RangeDevices.MinionSupport.ServiceInteractionLibraries.TargetChanger
{
    public static class TargetChangerNaming
    {
        [CreateDefinitionFile]
        public const string LibraryName = "TargetChanger";

        /// <summary>
        /// Each value equals its constant's name exactly, including case.
        /// </summary>
        public static class Objects
        {
            [CreateDefinitionFile]
            public const string TargetChangerState = "TargetChangerState";

            [CreateDefinitionFile]
            public const string TargetChangeAction = "TargetChangeAction";

            [CreateDefinitionFile]
            public const string TargetChangerMoveInfo = "TargetChangerMoveInfo";

            [CreateDefinitionFile]
            public const string SlotAssignment = "SlotAssignment";
        }
    }
}
