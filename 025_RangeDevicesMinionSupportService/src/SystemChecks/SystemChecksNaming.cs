/*
 * Names the system checks library and its eight objects as lower-case const strings, each tagged
 * with CreateDefinitionFile.
 */
using ServiceInteractionLibraryInformation;

namespace RangeDevices.MinionSupport.ServiceInteractionLibraries.SystemChecks
{
    public static class SystemChecksNaming
    {
        [CreateDefinitionFile]
        public const string LibraryName = "systemchecks";
        public static class Objects
        {
            [CreateDefinitionFile]
            public const string SystemChecksSettings = "systemcheckssettings";

            /// <summary>
            /// Values do not always follow the constant names (this one has no s after check and
            /// ends in test), so take strings from these constants rather than building them from
            /// the names.
            /// </summary>
            [CreateDefinitionFile]
            public const string SystemChecksSupportedTests = "systemchecksupportedtest";

            [CreateDefinitionFile]
            public const string SystemChecksTriggerTests = "systemchecktriggertests";

            [CreateDefinitionFile]
            public const string SystemChecksUserInteractionResponse = "systemchecksuserinteractionresponse";

            [CreateDefinitionFile]
            public const string SystemChecksTestsState = "systemcheckstestsstate";

            [CreateDefinitionFile]
            public const string SystemChecksTestResult = "systemcheckstestresult";

            [CreateDefinitionFile]
            public const string SystemChecksTestsRunStarted = "systemcheckstestsrunstarted";

            [CreateDefinitionFile]
            public const string SystemCheckTestsRunFinished = "systemchecktestsrunfinished";
        }
    }
}
