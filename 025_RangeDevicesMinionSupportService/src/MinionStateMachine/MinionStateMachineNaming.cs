/*
 * Holds the string names for the MinionStateMachine library and its single object as const
 * strings, each tagged with CreateDefinitionFile.
 */
using ServiceInteractionLibraryInformation;

namespace RangeDevices.MinionSupport.ServiceInteractionLibraries.MinionStateMachine
{
    public static class MinionStateMachineNaming
    {
        [CreateDefinitionFile]
        public const string LibraryName = "MinionStateMachine";
        
        public static class Objects
        {
            [CreateDefinitionFile]
            public const string MinionStatemachine = "MinionStatemachine";
        }
    }
}
