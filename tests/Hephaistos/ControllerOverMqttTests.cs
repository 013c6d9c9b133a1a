/*
 * Drives a lane exercise controller over MQTT. A server wraps the controller on a lane, and client
 * objects on the same lane send events. The clients receive view data, result data, fired events,
 * errors and processed notices. Each test starts its own broker and waits for the expected number
 * of controller topic filters before sending. The last test serves a controller built for lane 6
 * and reads its result data through the result data factory.
 */
using System.Collections.Concurrent;
using Artemis.Common.TypeDefinitions;
using Artemis.ComponentLibrary.Common.Models.ExerciseResults.IssfSingleStage;
using Hephaistos.Common.Models;
using Hephaistos.Common.Models.EventPayloads;
using Hephaistos.Common.ResultData;
using Hephaistos.Controller;
using Newtonsoft.Json;
using RangeDevices.Common.Models;
using ServiceInteractions.Domain.Communicator.Mqtt;
using Xunit;

namespace FsaDataRecorderStyx.Tests.HephaistosParts;

public class ControllerOverMqttTests
{
    // An event sent through the MQTT client reaches the controller behind the MQTT server on
    // the lane; its view data, result data, status event and processed notice come back.
    [Fact]
    public async Task Event_sent_by_the_client_reaches_the_served_controller_and_its_data_comes_back()
    {
        await using var broker = await HephaistosBroker.StartAsync();
        var lane = new Positioning { Lane = 3 };
        var factory = new CountingComponentFactory();
        var controller = new LaneExerciseController(factory);
        _ = new HephaistosControllerMqttServer(new MqttExplicitSubscriptionServerCommunicator(await broker.ConnectKanopusAsync(), "exercise", lane), controller);

        var client = new HephaistosControllerMqttClient(new MqttExplicitSubscriptionClientCommunicator(await broker.ConnectKanopusAsync(), "exercise", lane));
        var fired = new ConcurrentQueue<HephaistosEvent>();
        var processed = new ConcurrentQueue<HephaistosControllerEventProcessed>();
        var errors = new ConcurrentQueue<HephaistosError>();
        client.ControllerEventFired += (_, e) => fired.Enqueue(e);
        client.ControllerEventProcessed += (_, e) => processed.Enqueue(e);
        client.ControllerErrorFired += (_, e) => errors.Enqueue(e);
        // Targets the controller named ExerciseController on this lane, then subscribes to all
        // five feeds.
        client.ConnectToControllerWithId("ExerciseController");
        client.SubscribeToEventFeed();
        client.SubscribeToEventProcessedFeed();
        client.SubscribeToErrorFeed();
        client.SubscribeToResultData();
        client.SubscribeToViewData();
        // Nine distinct filters, from server and client together, mark both ends as ready before
        // the setup event is sent.
        await Wait.Until(() => broker.Subscribed(t => t.Contains("/hephaistoscontroller/")) == 9);

        var setupId = Guid.NewGuid();
        // Addressed to Controller, so the controller sets up component P10 itself; the processed
        // notice is matched to this event by its Id.
        client.EnqueueEvent(new HephaistosEvent
        {
            Id = setupId,
            Receiver = "Controller",
            EventType = "SetupComponent",
            Payload = JsonConvert.SerializeObject(new SetupComponentPayload { SetupDefinition = "P10" })
        });

        // The wait covers all four replies, which arrive on separate topics.
        await Wait.Until(() => processed.Any(p => p.CorrelationId == setupId) && client.CurrentControllerViewData == "view:P10" && client.CurrentControllerData == "data:P10" && !fired.IsEmpty);
        Assert.True(processed.Single(p => p.CorrelationId == setupId).Succeeded);
        var status = fired.Single(e => e.EventType == "ComponentStatusChanged");
        Assert.Equal(ComponentStatusChangeType.Initialized, JsonConvert.DeserializeObject<ComponentStatusChangedPayload>(status.Payload)!.StatusChange);

        // A component event and a component error travel back the same way.
        client.EnqueueEvent(new HephaistosEvent { Id = Guid.NewGuid(), Receiver = "Target", EventType = "Artemis.Exercise.Fail", Payload = "jam" });
        // The Target event with type Artemis.Exercise.Fail is expected to produce an error from
        // ExerciseController/P10 and result data P10:Artemis.Exercise.Fail.
        await Wait.Until(() => !errors.IsEmpty && client.CurrentControllerData == "P10:Artemis.Exercise.Fail");
        Assert.Equal("ExerciseController/P10", errors.Single().Sender);
        // Exactly one component was created, and it received only the Target event; the setup
        // event addressed to Controller did not reach it.
        Assert.Equal("Target", factory.Created.Single().Received.Single().Receiver);
    }

    // A second filter replaces the first one, as in the controller base class.
    [Fact]
    public void Setting_the_filter_again_replaces_it()
    {
        // The filter is set without any communicator, so no broker is involved.
        var client = new HephaistosControllerMqttClient(null!);
        client.SetControllerFilter("lane_001");
        client.SetControllerFilter("lane_002");
        // The filter is stored with a leading slash, and the second call overwrites the first.
        Assert.Equal("/lane_002", client.ControllerId);
    }

    // The simple result and view data clients follow the exercise controller stand-in of the lane:
    // its view data, the processed notice and each new result (set up, then after a shot).
    [Fact]
    public async Task Simple_result_and_view_data_clients_follow_the_served_controller()
    {
        await using var broker = await HephaistosBroker.StartAsync();
        var lane = new Positioning { Lane = 6 };
        // A controller for lane 6 answers on the broker through its own client.
        new Artemis.ExerciseController.LaneExerciseController(6).Serve(await broker.ConnectKanopusAsync());
        var results = new SimpleHephaistosResultMqttClient(new MqttExplicitSubscriptionClientCommunicator(await broker.ConnectKanopusAsync(), "exercise", lane));
        var views = new SimpleHephaistosViewDataMqttClient(new MqttExplicitSubscriptionClientCommunicator(await broker.ConnectKanopusAsync(), "exercise", lane));
        var viewData = new ConcurrentQueue<string>();
        var processed = new ConcurrentQueue<HephaistosControllerEventProcessed>();
        views.ControllerViewDataChanged += (_, e) => viewData.Enqueue(e);
        results.ControllerEventProcessed += (_, e) => processed.Enqueue(e);
        results.Connect();
        views.Connect();
        // Seven distinct controller filters in all must be subscribed before the setup is sent.
        await Wait.Until(() => broker.Subscribed(t => t.Contains("/hephaistoscontroller/")) == 7);

        var setupId = Guid.NewGuid();
        // The setup definition is JSON naming exercise P50, and the event Id doubles as
        // CorrelationId, which the result reports as ExerciseAssignmentId.
        results.SendEvent(new HephaistosEvent
        {
            Id = setupId,
            Receiver = "Controller",
            EventType = "SetupComponent",
            Payload = JsonConvert.SerializeObject(new SetupComponentPayload { SetupDefinition = "{\"Name\":\"P50\"}", CorrelationId = setupId })
        });

        // Parses CurrentExerciseData again on each call, so every assertion sees the latest result
        // string.
        SingleStageExerciseResultData Result() => (SingleStageExerciseResultData)ResultDataFactory.CreateResultDataFromString(results.CurrentExerciseData)!;
        await Wait.Until(() => processed.Any(p => p.CorrelationId == setupId) && !string.IsNullOrEmpty(results.CurrentExerciseData) && viewData.Any(v => v.Contains("P50")));
        Assert.True(processed.Single(p => p.CorrelationId == setupId).Succeeded);
        // Right after setup the exercise is in sighting.
        Assert.Equal(("P50", setupId, ExerciseState.InSighting), (Result().ExerciseName, Result().ExerciseAssignmentId, Result().CurrentExerciseState));

        // With the exercise still in sighting, the simulated shot appears as the first sighting
        // shot, scored 10.2.
        results.SendEvent(new HephaistosEvent { Id = Guid.NewGuid(), EventType = "Artemis.SimulatSingleShot" });
        await Wait.Until(() => Result().SightingShots[0].Shots.Count == 1);
        Assert.Equal(10.2m, Result().LastShot.ScoreValue);
        // Both clients report themselves connected after Connect.
        Assert.True(results.Connected);
        Assert.True(views.Connected);
    }
}
