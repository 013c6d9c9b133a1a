/*
 * Defines the client-side view of the system checks service and the data contracts exchanged with
 * it. SystemChecksClientLibrary holds seven endpoints: two states, two actions and three events,
 * each identified by the library name systemchecks and an object name. InitializeWithCommunicator
 * binds all of them to one communicator. The contracts describe supported tests, the running
 * test's state, trigger and feedback requests, run start and finish events and per-test results.
 * Several enum properties carry a converter so they travel as names rather than numbers.
 */
using ServiceInteractions.Domain.Communicator;
using ServiceInteractions.Domain.ServiceTypes.Client;
using System;
using System.Collections.Generic;
using System.Linq;

namespace RangeDevices.MinionSupport.ServiceInteractionLibraries.SystemChecks
{
    public class SystemChecksClientLibrary
    {
        /// <summary>
        /// Each name pair must equal the one in the server library exactly, including the mixed
        /// systemcheck and systemchecks prefixes, or the two sides address different objects.
        /// </summary>
        public ServiceInteractions.Domain.ServiceTypes.Client.ClientServiceState<SystemChecksSupportedTestsContract> SystemCheckSupportedTests = new ClientServiceState<SystemChecksSupportedTestsContract>("systemchecks", "systemchecksupportedtest");
        public ServiceInteractions.Domain.ServiceTypes.Client.ClientServiceState<SystemCheckTestStateContract> SystemChecksTestsState = new ClientServiceState<SystemCheckTestStateContract>("systemchecks", "systemcheckstestsstate");
        public ServiceInteractions.Domain.ServiceTypes.Client.ClientServiceAction<SystemChecksTriggerTestsActionContract> SystemCheckTriggerTests = new ClientServiceAction<SystemChecksTriggerTestsActionContract>("systemchecks", "systemchecktriggertests");
        public ServiceInteractions.Domain.ServiceTypes.Client.ClientServiceAction<SystemChecksUserFeedbackContract> SystemCheckUserInteraction = new ClientServiceAction<SystemChecksUserFeedbackContract>("systemchecks", "systemchecksuserinteractionresponse");
        public ServiceInteractions.Domain.ServiceTypes.Client.ClientServiceEvent<SystemCheckTestsRunStartedContract> SystemCheckTestsRunStarted = new ClientServiceEvent<SystemCheckTestsRunStartedContract>("systemchecks", "systemcheckstestsrunstarted");
        public ServiceInteractions.Domain.ServiceTypes.Client.ClientServiceEvent<SystemCheckTestsRunFinishedContract> SystemCheckTestsRunFinished = new ClientServiceEvent<SystemCheckTestsRunFinishedContract>("systemchecks", "systemchecktestsrunfinished");
        public ServiceInteractions.Domain.ServiceTypes.Client.ClientServiceEvent<SystemChecksTestResultContract> SystemCheckTestResult = new ClientServiceEvent<SystemChecksTestResultContract>("systemchecks", "systemcheckstestresult");

        /// <summary>
        /// Unlike the server side, the client passes only the communicator; no starting values are
        /// supplied here.
        /// </summary>
        public void InitializeWithCommunicator(IServiceClientCommunicator communicator)
        {
            SystemCheckSupportedTests.Initialize(communicator);
            SystemChecksTestsState.Initialize(communicator);
            SystemCheckTriggerTests.Initialize(communicator);
            SystemCheckUserInteraction.Initialize(communicator);
            SystemCheckTestsRunStarted.Initialize(communicator);
            SystemCheckTestsRunFinished.Initialize(communicator);
            SystemCheckTestResult.Initialize(communicator);
        }
    }

    public class SystemCheckSettingsContract
    {
        public IEnumerable<ITestSettings> TestSettings { get; set; }
    }

    public class SystemChecksSupportedTestsContract
    {
        public IEnumerable<SystemChecksSupportedTestContract> SupportedTests { get; set; }
    }

    public class SystemChecksSupportedTestContract
    {
        public string Name { get; set; }
        public bool AutomaticFieldTest { get; set; }
        public bool UserInteractiveFieldTest { get; set; }
        public bool AutomaticProductionTest { get; set; }
        public bool UserInteractiveProductionTest { get; set; }
    }

    public class SystemChecksTriggerTestsActionContract
    {
        /// <summary>
        /// JsonStringEnumConverter writes the enum as its member name, so renaming a member changes
        /// the text on the wire and both sides must use the same names.
        /// </summary>
        [System.Text.Json.Serialization.JsonConverter(typeof(System.Text.Json.Serialization.JsonStringEnumConverter))]
        public SystemChecksTriggerTestsActionType ActionType { get; set; }
        [System.Text.Json.Serialization.JsonConverter(typeof(System.Text.Json.Serialization.JsonStringEnumConverter))]
        public SystemChecksTestMode Mode { get; set; }
        public string? TestName { get; set; }
        /// <summary>
        /// When a sender leaves Stop out, deserialization keeps this initializer's false.
        /// </summary>
        public bool Stop { get; set; } = false;
    }

    public class SystemChecksUserFeedbackContract
    {
        [System.Text.Json.Serialization.JsonConverter(typeof(System.Text.Json.Serialization.JsonStringEnumConverter))]
        public UserInteractionResponse UserInteractionResponse { get; set; }
    }

    public class SystemCheckTestStateContract
    {
        public string Name { get; set; }
        public int EstimatedSeconds { get; set; }
        [System.Text.Json.Serialization.JsonConverter(typeof(System.Text.Json.Serialization.JsonStringEnumConverter))]
        public SystemCheckStateEnum State { get; set; }
        /// <summary>
        /// UserInteraction has no converter of its own; the string conversion applies to the Type
        /// enum inside UserInteractionDefinitionContract.
        /// </summary>
        public UserInteractionDefinitionContract UserInteraction { get; set; }
    }

    public class UserInteractionDefinitionContract
    {
        [System.Text.Json.Serialization.JsonConverter(typeof(System.Text.Json.Serialization.JsonStringEnumConverter))]
        public UserInteractionTypeEnum Type { get; set; }
        public string? Text { get; set; }
    }

    public class SystemCheckTestsRunStartedContract
    {
        public IEnumerable<string> TestsToRun { get; set; }
        public DateTimeOffset StartedAt { get; set; }
        public int EstimatedSeconds { get; set; }
    }

    public class SystemCheckTestsRunFinishedContract
    {
        public IEnumerable<string> Tests { get; set; }
        /// <summary>
        /// Total is computed from Tests on every read rather than stored, so three test names give
        /// 3. Because it has no setter, System.Text.Json writes it but does not read it back.
        /// Failed and Passed are set independently and are not checked against Total.
        /// </summary>
        public int Total => Tests.Count();
        public int Failed { get; set; } = 0;
        public int Passed { get; set; } = 0;
    }

    public class SystemChecksTestResultContract
    {
        public string TestName { get; set; }
        public string SerialNumber { get; set; }
        public string? Application { get; set; }
        public bool TestSuccess { get; set; }
        public bool DeviceOk { get; set; }
        public MinionStateMachine.MinionStateMachineEnum StartState { get; set; }
        public DateTimeOffset StartTime { get; set; }
        public DateTimeOffset EndTime { get; set; }
        public IEnumerable<SystemChecksTestResultErrorContract> Errors { get; set; }
        /// <summary>
        /// CustomData is typed object, so System.Text.Json writes whatever runtime type is stored
        /// there, and on reading it comes back as a JsonElement rather than the original type.
        /// </summary>
        public object? CustomData { get; set; }
    }

    public class SystemChecksTestResultErrorContract
    {
        public int ErrorCode { get; set; }
        public DateTimeOffset Time { get; set; }
    }
}
