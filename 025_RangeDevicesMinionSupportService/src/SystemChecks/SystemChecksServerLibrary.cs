/*
 * Provides the server-side counterpart of the system checks client library, with the same seven
 * endpoint names so the two sides meet on the same objects. The two states are seeded with
 * starting contracts, while the actions and events get only the communicator. One overload takes a
 * ready SystemChecksSupportedTestsContract. The other takes a plain sequence of test descriptions
 * and wraps it before calling the first.
 */
using ServiceInteractions.Domain.Communicator;
using ServiceInteractions.Domain.ServiceTypes;
using ServiceInteractions.Domain.ServiceTypes.Server;
using System.Collections.Generic;

namespace RangeDevices.MinionSupport.ServiceInteractionLibraries.SystemChecks
{
    public class SystemChecksServerLibrary
    {
        /// <summary>
        /// Supported tests of the checks 
        /// </summary>
        public ServiceInteractions.Domain.ServiceTypes.Server.ServerServiceState<SystemChecksSupportedTestsContract> SystemCheckSupportedTests = new ServerServiceState<SystemChecksSupportedTestsContract>("systemchecks", "systemchecksupportedtest");
        /// <summary>
        /// Holds the state of the test in progress, seeded from the third argument of
        /// InitializeWithCommunicator.
        /// </summary>
        public ServiceInteractions.Domain.ServiceTypes.Server.ServerServiceState<SystemCheckTestStateContract> SystemChecksTestsState = new ServerServiceState<SystemCheckTestStateContract>("systemchecks", "systemcheckstestsstate");
        /// <summary>
        /// The actions and the events below carry no initial value; they only need the
        /// communicator. The event names mix "systemcheck" and "systemchecks" prefixes, so each
        /// must be copied literally on the client side.
        /// </summary>
        public ServiceInteractions.Domain.ServiceTypes.Server.ServerServiceAction<SystemChecksTriggerTestsActionContract> SystemCheckTriggerTests = new ServerServiceAction<SystemChecksTriggerTestsActionContract>("systemchecks", "systemchecktriggertests");
        public ServiceInteractions.Domain.ServiceTypes.Server.ServerServiceAction<SystemChecksUserFeedbackContract> SystemCheckUserInteraction = new ServerServiceAction<SystemChecksUserFeedbackContract>("systemchecks", "systemchecksuserinteractionresponse");
        public ServiceInteractions.Domain.ServiceTypes.Server.ServerServiceEvent<SystemCheckTestsRunStartedContract> SystemCheckTestsRunStarted = new ServerServiceEvent<SystemCheckTestsRunStartedContract>("systemchecks", "systemcheckstestsrunstarted");
        public ServiceInteractions.Domain.ServiceTypes.Server.ServerServiceEvent<SystemCheckTestsRunFinishedContract> SystemCheckTestsRunFinished = new ServerServiceEvent<SystemCheckTestsRunFinishedContract>("systemchecks", "systemchecktestsrunfinished");
        public ServiceInteractions.Domain.ServiceTypes.Server.ServerServiceEvent<SystemChecksTestResultContract> SystemCheckTestResult = new ServerServiceEvent<SystemChecksTestResultContract>("systemchecks", "systemcheckstestresult");

        /// <summary>
        /// Both state contracts are passed on as given; this method does not check them for null or
        /// fill in defaults.
        /// </summary>
        public void InitializeWithCommunicator(IServiceServerCommunicator communicator, SystemChecksSupportedTestsContract systemCheckSupportedTestsContract, SystemCheckTestStateContract systemChecksTestsState)
        {
            SystemCheckSupportedTests.Initialize(communicator, systemCheckSupportedTestsContract);
            SystemChecksTestsState.Initialize(communicator, systemChecksTestsState);
            SystemCheckTriggerTests.Initialize(communicator);
            SystemCheckUserInteraction.Initialize(communicator);
            SystemCheckTestsRunStarted.Initialize(communicator);
            SystemCheckTestsRunFinished.Initialize(communicator);
            SystemCheckTestResult.Initialize(communicator);
        }

        /// <summary>
        /// Wrapping here lets callers pass a sequence, such as two
        /// SystemChecksSupportedTestContract entries, directly. The resulting contract has
        /// SupportedTests set to that same sequence, and everything else follows the other
        /// overload.
        /// </summary>
        public void InitializeWithCommunicator(IServiceServerCommunicator communicator, IEnumerable<SystemChecksSupportedTestContract> supportedTests, SystemCheckTestStateContract initialState)
        {
            InitializeWithCommunicator(communicator, new SystemChecksSupportedTestsContract() { SupportedTests = supportedTests }, initialState);
        }
    }
}
