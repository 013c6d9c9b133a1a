/*
 * Drives the lane exercise controller, and the container that holds one controller per lane, only
 * through queued HephaistosEvents. Each test subscribes to the fired, processed and error events
 * before enqueuing, collects them in concurrent queues and waits with Wait.Until before asserting,
 * since processing completes asynchronously to the test. The counting factory supplies the
 * components and records the events each one receives, which lets the tests see where the
 * container routed an event.
 */
using System.Collections.Concurrent;
using Hephaistos.Common.Interfaces;
using Hephaistos.Common.Models;
using Hephaistos.Common.Models.EventPayloads;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json;
using Telvedor.ErrorHandling;
using Xunit;

namespace FsaDataRecorderStyx.Tests.HephaistosParts;

public class ControllerTests
{
    /// <summary>
    /// Builds a SetupComponent command for the controller itself, with the payload serialised by
    /// Newtonsoft.Json; the event Id comes back as the CorrelationId of the processed and error
    /// notifications, which is how the tests match them.
    /// </summary>
    private static HephaistosEvent Setup(Guid id, SetupComponentPayload payload) => new()
    {
        Id = id,
        Receiver = "Controller",
        EventType = "SetupComponent",
        Payload = JsonConvert.SerializeObject(payload)
    };

    /// <summary>
    /// The factory is registered as a singleton in a fresh provider, so the sub-controllers the
    /// container creates share it and the test can inspect all components through it; one
    /// sub-controller is set up per lane name.
    /// </summary>
    private static (LaneExerciseContainer Container, CountingComponentFactory Factory) CreateContainer(params string[] lanes)
    {
        var factory = new CountingComponentFactory();
        var services = new ServiceCollection().AddSingleton<IHephaistosComponentFactory>(factory).BuildServiceProvider();
        var container = new LaneExerciseContainer(services);
        container.SetupSubControllers(lanes.ToList());
        return (container, factory);
    }

    private static ComponentStatusChangedPayload Status(HephaistosEvent e) => JsonConvert.DeserializeObject<ComponentStatusChangedPayload>(e.Payload)!;

    // A component set up through the container reports its status, view data and the processed event.
    [Fact]
    public async Task Component_set_up_through_the_container_reports_status_view_data_and_processed_event()
    {
        var (container, factory) = CreateContainer("lane_001", "lane_002");
        var fired = new ConcurrentQueue<HephaistosEvent>();
        var processed = new ConcurrentQueue<HephaistosControllerEventProcessed>();
        container.ControllerEventFired += (_, e) => fired.Enqueue(e);
        container.ControllerEventProcessed += (_, e) => processed.Enqueue(e);
        var setupId = Guid.NewGuid();
        var correlationId = Guid.NewGuid();

        container.EnqueueEvent(Setup(setupId, new SetupComponentPayload { SetupDefinition = "P10", CorrelationId = correlationId }));

        // One Initialized status per lane: two lanes give two events.
        await Wait.Until(() => fired.Count(e => e.EventType == "ComponentStatusChanged") == 2);
        var initialized = fired.Where(e => e.EventType == "ComponentStatusChanged").ToList();
        // Senders are ExerciseController plus the lane; they are sorted because the lanes report
        // in no fixed order.
        Assert.Equal(new[] { "ExerciseController/lane_001", "ExerciseController/lane_002" }, initialized.Select(e => e.Sender).OrderBy(s => s));
        Assert.All(initialized, e => Assert.Equal(ComponentStatusChangeType.Initialized, Status(e).StatusChange));
        Assert.All(initialized, e => Assert.Equal("data:P10", Status(e).ComponentData));
        // The processed notification can follow the status events, so it is waited for separately
        // by the setup's Id.
        await Wait.Until(() => processed.Any(p => p.CorrelationId == setupId));
        Assert.True(processed.Single(p => p.CorrelationId == setupId).Succeeded);
        Assert.Equal("view:P10", container.SubController("lane_001").CurrentControllerViewData);
        Assert.Equal("data:P10", container.SubController("lane_002").CurrentControllerData);
        // Each created component got the payload's CorrelationId, not the event Id, in its
        // configuration.
        Assert.All(factory.Created, c => Assert.Equal(correlationId.ToString(), c.Configuration["Hephaistos.Configuration.CorrelationId"]));

        // An event for one lane reaches only that lane's component; its new data comes back as an event.
        container.EnqueueEvent(new HephaistosEvent { Id = Guid.NewGuid(), Receiver = "lane_002/Target", EventType = "Artemis.Target.CrossShotReceived" });
        // The first segment of the receiver selects the lane; the payload ending in the event type
        // marks the data change caused by it.
        await Wait.Until(() => fired.Any(e => e.Payload.EndsWith("CrossShotReceived")));
        var dataChanged = fired.Single(e => e.EventType == "ControllerDataChanged" && e.Payload.EndsWith("CrossShotReceived"));
        Assert.Equal("ExerciseController/lane_002", dataChanged.Sender);
        Assert.Equal("P10:Artemis.Target.CrossShotReceived", dataChanged.Payload);
        // Across both components exactly one event was received, so lane_001's component was not
        // reached.
        Assert.Equal(1, factory.Created.Sum(c => c.Received.Count));
    }

    [Fact]
    public async Task Malformed_or_failing_setup_reports_failure()
    {
        // A bare controller without a container, so its own error event and processed results can
        // be checked.
        var controller = new LaneExerciseController(new CountingComponentFactory());
        var fired = new ConcurrentQueue<HephaistosEvent>();
        var processed = new ConcurrentQueue<HephaistosControllerEventProcessed>();
        var errors = new ConcurrentQueue<HephaistosError>();
        controller.ControllerEventFired += (_, e) => fired.Enqueue(e);
        controller.ControllerEventProcessed += (_, e) => processed.Enqueue(e);
        controller.ControllerErrorFired += (_, e) => errors.Enqueue(e);

        // No definition, no default component and no backup.
        var emptyId = Guid.NewGuid();
        controller.EnqueueEvent(Setup(emptyId, new SetupComponentPayload()));
        // A definition the factory cannot set up also raises ComponentSetupFailed.
        var brokenId = Guid.NewGuid();
        controller.EnqueueEvent(Setup(brokenId, new SetupComponentPayload { SetupDefinition = "broken" }));
        // A default component is asked for, but the controller has none.
        var defaultId = Guid.NewGuid();
        controller.EnqueueEvent(Setup(defaultId, new SetupComponentPayload { SetupDefaultComponent = true }));

        // The three setups are handled in queue order, so the errors below carry their ids in that
        // order.
        await Wait.Until(() => processed.Count == 3);
        Assert.All(processed, p => Assert.False(p.Succeeded));
        Assert.Equal(new[] { emptyId, brokenId, defaultId }, errors.Select(e => e.CorrelationId));
        Assert.Contains("No definition", errors.First().ErrorMessage);
        Assert.Equal("SetupComponent", errors.First().HephaistosEventType);
        // Only one event fires at all: the empty and the default-component setups report errors
        // without a ComponentSetupFailed event.
        Assert.Equal("ComponentSetupFailed", Assert.Single(fired).EventType);
        // No setup succeeded, so the controller data stays the empty string.
        Assert.Equal(string.Empty, controller.CurrentControllerData);

        // Through the container the setup is broadcast without its id, so a failing lane goes to
        // the application error handler as well.
        var (container, _) = CreateContainer("lane_003");
        var containerErrors = new ConcurrentQueue<HephaistosError>();
        var applicationErrors = new ConcurrentQueue<BravorioApplicationError>();
        container.ControllerErrorFired += (_, e) => containerErrors.Enqueue(e);
        // The error handler is a shared instance, so the wait and the check below filter its
        // errors by the "No definition" text.
        BravorioErrorHandler.GetInstance().ApplicationErrorFired += (_, e) => applicationErrors.Enqueue(e);
        container.EnqueueEvent(Setup(Guid.NewGuid(), new SetupComponentPayload()));
        await Wait.Until(() => !containerErrors.IsEmpty && applicationErrors.Any(a => a.CustomDescription.Contains("No definition")));
        // The container reports the lane's error with "Lanes:" put in front of the
        // sub-controller's sender.
        Assert.Equal("Lanes:ExerciseController/lane_003", containerErrors.Single().Sender);
        Assert.Equal(BravorioErrorCodes.GenericExerciseFailure.Id, applicationErrors.First(a => a.CustomDescription.Contains("No definition")).BravorioErrorCode.Id);
    }

    [Fact]
    public async Task A_running_component_is_replaced_only_when_it_can_be_aborted()
    {
        var factory = new CountingComponentFactory();
        var controller = new LaneExerciseController(factory);
        var statuses = new ConcurrentQueue<ComponentStatusChangeType>();
        var processed = new ConcurrentQueue<HephaistosControllerEventProcessed>();
        controller.ControllerEventFired += (_, e) => { if (e.EventType == "ComponentStatusChanged") statuses.Enqueue(Status(e).StatusChange); };
        controller.ControllerEventProcessed += (_, e) => processed.Enqueue(e);

        controller.EnqueueEvent(Setup(Guid.NewGuid(), new SetupComponentPayload { SetupDefinition = "first" }));
        await Wait.Until(() => processed.Count == 1);
        // The first component now refuses to be aborted, so the next setup must fail and leave it
        // in place.
        factory.Created.Single().Abortable = false;

        controller.EnqueueEvent(Setup(Guid.NewGuid(), new SetupComponentPayload { SetupDefinition = "second" }));
        await Wait.Until(() => processed.Count == 2);
        Assert.False(processed.Last().Succeeded);
        // The failure message names the hosted definition and the reason; the view data still
        // belongs to the first definition.
        Assert.Contains("first is currently not abortable. Reason: shooting", processed.Last().Exception);
        Assert.Equal("view:first", controller.CurrentControllerViewData);

        factory.Created.Single().Abortable = true;
        // Five events are queued at once and handled in order: a replacing setup, a correlation
        // id, a resend request, a finalise, then a correlation id with nothing hosted.
        controller.EnqueueEvent(Setup(Guid.NewGuid(), new SetupComponentPayload { SetupDefinition = "third" }));
        controller.EnqueueEvent(new HephaistosEvent { Id = Guid.NewGuid(), Receiver = "Controller", EventType = "SetCorrelationId" });
        controller.EnqueueEvent(new HephaistosEvent { Id = Guid.NewGuid(), Receiver = "Controller", EventType = "Artemis.Exercise.ResendStateData" });
        controller.EnqueueEvent(new HephaistosEvent { Id = Guid.NewGuid(), Receiver = "Controller", EventType = "FinalizeComponent" });
        // With no component hosted, a correlation id is ignored like the other commands.
        controller.EnqueueEvent(new HephaistosEvent { Id = Guid.NewGuid(), Receiver = "Controller", EventType = "SetCorrelationId" });
        // Two earlier processed results plus the five new ones.
        await Wait.Until(() => processed.Count == 7);

        Assert.All(processed.Skip(2), p => Assert.True(p.Succeeded));
        // The expected sequence: Initialized for the first setup, Finalized when the third
        // replaces it, Initialized for the third, CorrelationIdSet, and Finalized from
        // FinalizeComponent; the last SetCorrelationId adds nothing.
        Assert.Equal(new[]
        {
            ComponentStatusChangeType.Initialized, ComponentStatusChangeType.Finalized, ComponentStatusChangeType.Initialized,
            ComponentStatusChangeType.CorrelationIdSet, ComponentStatusChangeType.Finalized
        }, statuses);
        // Only the correlation id reached the third component; the resend request stays with the
        // controller in ExternalEvents.
        Assert.Equal("SetCorrelationId", factory.Created.Last().Received.Single().EventType);
        Assert.Equal("Artemis.Exercise.ResendStateData", controller.ExternalEvents.Single().EventType);
        Assert.Equal(string.Empty, controller.CurrentControllerData);
        Assert.Equal(string.Empty, controller.CurrentControllerViewData);
    }

    [Fact]
    public async Task Container_routes_by_alias_and_refuses_unknown_receivers()
    {
        var (container, factory) = CreateContainer("lane_001", "lane_002");
        // Receiver Left now stands for the filter lane_001.
        container.SetSubControllerMap(new List<AliasToFilterModel> { new() { Alias = "Left", Filter = "lane_001" } });
        var fired = new ConcurrentQueue<HephaistosEvent>();
        var errors = new ConcurrentQueue<HephaistosError>();
        var processed = new ConcurrentQueue<HephaistosControllerEventProcessed>();
        container.ControllerEventFired += (_, e) => fired.Enqueue(e);
        container.ControllerErrorFired += (_, e) => errors.Enqueue(e);
        container.ControllerEventProcessed += (_, e) => processed.Enqueue(e);
        container.EnqueueEvent(Setup(Guid.NewGuid(), new SetupComponentPayload { SetupDefinition = "P25" }));
        // Both lanes must have their component and the setup must be processed before events are
        // routed.
        await Wait.Until(() => factory.Created.Count == 2 && processed.Count == 1);

        container.EnqueueEvent(new HephaistosEvent { Id = Guid.NewGuid(), Receiver = "Left", EventType = "Artemis.Exercise.Echo", Payload = "hello" });
        container.EnqueueEvent(new HephaistosEvent { Id = Guid.NewGuid(), Receiver = "Left", EventType = "Artemis.Exercise.Fail", Payload = "jam" });
        var unknownId = Guid.NewGuid();
        container.EnqueueEvent(new HephaistosEvent { Id = unknownId, Receiver = "lane_009", EventType = "Artemis.Exercise.Echo" });

        // All three outcomes are awaited together: the unknown receiver's result, the echo, and
        // lane_001's data after the failing event.
        await Wait.Until(() => processed.Any(p => p.CorrelationId == unknownId) && fired.Any(e => e.EventType == "Artemis.Exercise.Echoed")
            && container.SubController("lane_001").CurrentControllerData == "P25:Artemis.Exercise.Fail");
        var lane1 = factory.Created.Single(c => c.Received.Count > 0);
        // Both alias events reached lane_001's component, and only that one.
        Assert.Equal(2, lane1.Received.Count);
        // The last event's data replaces the setup data on lane_001, while lane_002 keeps
        // "data:P25".
        Assert.Equal("P25:Artemis.Exercise.Fail", container.SubController("lane_001").CurrentControllerData);
        Assert.Equal("data:P25", container.SubController("lane_002").CurrentControllerData);
        // Senders are mapped back to the alias on the way out.
        Assert.Equal("ExerciseController/Left", fired.Single(e => e.EventType == "Artemis.Exercise.Echoed").Sender);
        // The error sender adds the "Lanes:" prefix and the definition after the alias; its
        // message is the event payload.
        Assert.Equal("Lanes:ExerciseController/Left/P25", errors.Single(e => e.ErrorMessage == "jam").Sender);
        var unknown = processed.Single(p => p.CorrelationId == unknownId);
        Assert.False(unknown.Succeeded);
        // An unknown receiver fails its processed notification, whose exception names the filter
        // it looked for.
        Assert.Contains("no Controller found for Filter: lane_009", unknown.Exception);

        // A receiver that already names the filter of an alias that prefixes it stays as it is.
        var (named, namedFactory) = CreateContainer("Left", "Right");
        named.SetSubControllerMap(new List<AliasToFilterModel> { new() { Alias = "L", Filter = "Left" } });
        named.EnqueueEvent(Setup(Guid.NewGuid(), new SetupComponentPayload { SetupDefinition = "P25" }));
        named.EnqueueEvent(new HephaistosEvent { Id = Guid.NewGuid(), Receiver = "Left/Target", EventType = "Artemis.Exercise.Echo" });
        await Wait.Until(() => namedFactory.Created.Any(c => c.Received.Count == 1));
        // The component receives the receiver exactly as sent, without the alias being applied to
        // it.
        Assert.Equal("Left/Target", namedFactory.Created.Single(c => c.Received.Count == 1).Received.Single().Receiver);
    }
}
