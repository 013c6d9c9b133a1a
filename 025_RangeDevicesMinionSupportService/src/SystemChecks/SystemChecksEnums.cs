/*
 * Enumerations for system checks: the check state, user answers and prompt kinds, the test modes,
 * and whether a trigger runs a mode's tests or one specific test.
 */
using RangeDevices.MinionSupport.ServiceInteractionLibraries.SystemChecks;

namespace RangeDevices.MinionSupport.ServiceInteractionLibraries.SystemChecks
{
    public enum SystemCheckStateEnum
    {
        Inactive,
        TestInProgress,
        TestWaitingForUserInteraction
    }

    /// <summary>
    /// The values are fixed explicitly at 0, 1 and 2, so reordering the members keeps their
    /// numbers.
    /// </summary>
    public enum UserInteractionResponse
    {
        Yes = 0,
        No = 1,
        Abort = 2
    }

    public enum SystemChecksTestMode
    {
        AutomaticFieldTest,
        UserInteractiveFieldTest,
        AutomaticProductionTest,
        UserInteractiveProductionTest,
    }

    public enum SystemChecksTriggerTestsActionType
    {
        TestsOfTestMode,
        SpecificTest
    }

    public enum UserInteractionTypeEnum
    {
        Abort,
        YesNo
    }

}
