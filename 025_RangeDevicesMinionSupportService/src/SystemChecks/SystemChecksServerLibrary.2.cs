using RangeDevices.MinionSupport.ServiceInteractionLibraries.SystemChecks;
using ServiceInteractions.Domain.Communicator;
using ServiceInteractions.Domain.ServiceTypes.Server;
using System.Collections.Generic;

namespace RangeDevices.MinionSupport.ServiceInteractionLibraries.SystemChecks
{
    /// <summary>
    /// Implements the system check interaction by providing the different ServiceTypes including the initialization method
    /// </summary>
    public class SystemChecksServerLibrary
    {
        /// <summary>
        /// Supported tests of the checks 
        /// </summary>
        public ServerServiceState<SystemChecksSupportedTestsContract> SystemCheckSupportedTests = new ServerServiceState<SystemChecksSupportedTestsContract>("systemchecks", "systemchecksupportedtest");
        /// <summary>
        /// Test run state, seeded with the initialState passed to InitializeWithCommunicator; its
        /// name "systemcheckstestsstate" differs in spelling from the supported tests name and must
        /// match the client side exactly.
        /// </summary>
        public ServerServiceState<SystemCheckTestStateContract> SystemChecksTestsState = new ServerServiceState<SystemCheckTestStateContract>("systemchecks", "systemcheckstestsstate");

        /// <summary>
        /// Trigger action and the events below carry no initial value; they only need the
        /// communicator. The event names mix "systemcheck" and "systemchecks" prefixes, so each
        /// must be copied literally on the client side.
        /// </summary>
        public ServerServiceAction<SystemChecksTriggerTestsActionContract> SystemCheckTriggerTests = new ServerServiceAction<SystemChecksTriggerTestsActionContract>("systemchecks", "systemchecktriggertests");
        public ServerServiceEvent<SystemChecksUserFeedbackContract> SystemCheckUserInteraction = new ServerServiceEvent<SystemChecksUserFeedbackContract>("systemchecks", "systemchecksuserinteractionresponse");
        public ServerServiceEvent<SystemCheckTestsRunStartedContract> SystemCheckTestsRunStarted = new ServerServiceEvent<SystemCheckTestsRunStartedContract>("systemchecks", "systemcheckstestsrunstarted");
        public ServerServiceEvent<SystemCheckTestsRunFinishedContract> SystemCheckTestsRunFinished = new ServerServiceEvent<SystemCheckTestsRunFinishedContract>("systemchecks", "systemchecktestsrunfinished");
        public ServerServiceEvent<SystemChecksTestResultContract> SystemCheckTestResult = new ServerServiceEvent<SystemChecksTestResultContract>("systemchecks", "systemcheckstestresult");

        /// <summary>
        /// Call once before use. The supported tests enumerable is wrapped into one state contract
        /// as given, so a lazy sequence is stored unevaluated and an empty one advertises no tests.
        /// </summary>
        public void InitializeWithCommunicator(IServiceServerCommunicator communicator, IEnumerable<SystemChecksSupportedTestContract> supportedTests, SystemCheckTestStateContract initialState)
        {
            // States are initialized with a value, unlike actions and events, so they have
            // something to publish from the start.
            SystemCheckSupportedTests.Initialize(communicator, new SystemChecksSupportedTestsContract() { SupportedTests = supportedTests });
            SystemChecksTestsState.Initialize(communicator, initialState);
            SystemCheckTriggerTests.Initialize(communicator);
            SystemCheckUserInteraction.Initialize(communicator);
            SystemCheckTestsRunStarted.Initialize(communicator);
            SystemCheckTestsRunFinished.Initialize(communicator);
            SystemCheckTestResult.Initialize(communicator);

        }

    }
}
