using ServiceInteractions.Domain.Communicator;
using ServiceInteractions.Domain.ServiceTypes;
using ServiceInteractions.Domain.ServiceTypes.Server;

namespace RangeDevices.MinionSupport.ServiceInteractionLibraries.SystemChecks
{
    /// <summary>
    /// Server side of the self-test service. Each literal must equal its counterpart in
    /// SystemChecksClientLibrary, because a mismatch silently disconnects that member.
    /// </summary>
    public class SystemChecksServerLibrary
    {
        public ServiceInteractions.Domain.ServiceTypes.Server.ServerServiceState<SystemChecksSupportedTestsContract> SystemCheckSupportedTests = new ServerServiceState<SystemChecksSupportedTestsContract>("systemchecks", "systemchecksupportedtest");
        public ServiceInteractions.Domain.ServiceTypes.Server.ServerServiceState<SystemCheckTestStateContract> SystemChecksTestsState = new ServerServiceState<SystemCheckTestStateContract>("systemchecks", "systemcheckstestsstate");
        public ServiceInteractions.Domain.ServiceTypes.Server.ServerServiceAction<SystemChecksTriggerTestsActionContract> SystemCheckTriggerTests = new ServerServiceAction<SystemChecksTriggerTestsActionContract>("systemchecks", "systemchecktriggertests");
        public ServiceInteractions.Domain.ServiceTypes.Server.ServerServiceAction<SystemChecksUserFeedbackContract> SystemCheckUserInteraction = new ServerServiceAction<SystemChecksUserFeedbackContract>("systemchecks", "systemchecksuserinteractionresponse");
        public ServiceInteractions.Domain.ServiceTypes.Server.ServerServiceEvent<SystemCheckTestsRunStartedContract> SystemCheckTestsRunStarted = new ServerServiceEvent<SystemCheckTestsRunStartedContract>("systemchecks", "systemcheckstestsrunstarted");
        public ServiceInteractions.Domain.ServiceTypes.Server.ServerServiceEvent<SystemCheckTestsRunFinishedContract> SystemCheckTestsRunFinished = new ServerServiceEvent<SystemCheckTestsRunFinishedContract>("systemchecks", "systemchecktestsrunfinished");
        public ServiceInteractions.Domain.ServiceTypes.Server.ServerServiceEvent<SystemChecksTestResultContract> SystemCheckTestResult = new ServerServiceEvent<SystemChecksTestResultContract>("systemchecks", "systemcheckstestresult");

        /// <summary>
        /// The supported tests and the current test state are published as initial values. The
        /// other members are actions and events and take none.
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
    }
}
