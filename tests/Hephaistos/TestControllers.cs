/*
 * Test doubles for the Hephaistos controller framework: a factory that builds recording
 * components, a controller and a container for lane exercises, and a polling wait helper. The
 * factory names each component after its definition string and queues it in Created. Each
 * component queues every event it processes and answers through its own events, so a test can
 * drive a controller and read back what reached each component. SubController exposes the
 * sub-controllers the container's base class holds, keyed by filter.
 */
using System.Collections.Concurrent;
using Hephaistos.Common.Definitions;
using Hephaistos.Common.Exceptions;
using Hephaistos.Common.Interfaces;
using Hephaistos.Common.Models;
using Hephaistos.Controller;

namespace FsaDataRecorderStyx.Tests.HephaistosParts;

/// <summary>
/// A component whose definition string is its name. On Start it publishes its view data and its
/// result data; every event it is sent raises new result data "name:EventType".
/// </summary>
public class CountingComponent : IHephaistosComponent
{
    public Guid DefinitionId { get; } = Guid.NewGuid();
    public string Name { get; private set; } = string.Empty;
    public HephaistosComponentType ComponentType => HephaistosComponentType.Exercise;
    public bool Abortable { get; set; } = true;
    public Dictionary<string, string> Configuration { get; } = new();
    /// <summary>
    /// Every event passed to ProcessEvent lands here in arrival order, including those that also
    /// raise an error or an echo; it is a concurrent queue, so a test can read it while handlers
    /// write.
    /// </summary>
    public ConcurrentQueue<HephaistosEvent> Received { get; } = new();

    public event EventHandler<HephaistosEvent>? ComponentEventFired;
    public event EventHandler<HephaistosError>? ComponentErrorFired;
    public event EventHandler<string>? ComponentDataChanged;
    public event EventHandler<string>? ComponentViewDataChanged;

    public Task InitializeWithDefinitionString(string definitionString)
    {
        Name = definitionString;
        return Task.CompletedTask;
    }

    public Task ConfigureWithAdditionalData(Dictionary<string, string> properties)
    {
        foreach (var property in properties)
        {
            Configuration[property.Key] = property.Value;
        }
        return Task.CompletedTask;
    }

    public Task InitializeDataFromBackup(string backupDataString) => Task.CompletedTask;

    /// <summary>
    /// Raises view data before result data, each built from the name: a component built from
    /// "lane1" sends "view:lane1" and then "data:lane1".
    /// </summary>
    public void Start()
    {
        ComponentViewDataChanged?.Invoke(this, "view:" + Name);
        ComponentDataChanged?.Invoke(this, "data:" + Name);
    }

    public void Stop()
    {
    }

    public void FinalizeComponent()
    {
    }

    /// <summary>
    /// Success mirrors Abortable, and only a component that cannot be aborted gives a failure
    /// reason, the fixed text "shooting".
    /// </summary>
    public Task<ComponentAbortSuccessModel> AbortComponentIfPossible() =>
        Task.FromResult(new ComponentAbortSuccessModel { Success = Abortable, FailureReason = Abortable ? string.Empty : "shooting" });

    /// <summary>
    /// After queueing the event, a Fail event raises an error with the payload as its message, and
    /// an Echo event raises an Echoed event with the same payload; every event then raises result
    /// data. For example, a component named "lane1" that is given Echo fires Echoed and then data
    /// "lane1:Artemis.Exercise.Echo".
    /// </summary>
    public Task ProcessEvent(HephaistosEvent controllerEvent)
    {
        Received.Enqueue(controllerEvent);
        if (controllerEvent.EventType == "Artemis.Exercise.Fail")
        {
            ComponentErrorFired?.Invoke(this, new HephaistosError { Sender = Name, ErrorMessage = controllerEvent.Payload });
        }
        else if (controllerEvent.EventType == "Artemis.Exercise.Echo")
        {
            ComponentEventFired?.Invoke(this, new HephaistosEvent { EventType = "Artemis.Exercise.Echoed", Payload = controllerEvent.Payload });
        }
        ComponentDataChanged?.Invoke(this, Name + ":" + controllerEvent.EventType);
        return Task.CompletedTask;
    }
}

/// <summary>
/// Builds CountingComponents; the definition "broken" fails as a setup failure.
/// </summary>
public class CountingComponentFactory : IHephaistosComponentFactory
{
    public ConcurrentQueue<CountingComponent> Created { get; } = new();

    /// <summary>
    /// Uses the Guid's text as the definition, so that component's Name is the Guid text and it can
    /// never match "broken".
    /// </summary>
    public async Task<IHephaistosComponent> CreateComponent(Guid guid, IHephaistosComponentFactory.GetTypeResolver? typeResolver = null) =>
        await CreateComponent(guid.ToString(), typeResolver);

    public async Task<IHephaistosComponent> CreateComponent(string definition, IHephaistosComponentFactory.GetTypeResolver? typeResolver = null)
    {
        // The check comes before construction, so a failed definition leaves nothing in Created.
        if (definition == "broken")
        {
            throw new HephaistosSetupComponentFailedException("definition broken cannot be set up");
        }
        var component = new CountingComponent();
        await component.InitializeWithDefinitionString(definition);
        Created.Enqueue(component);
        return component;
    }

    /// <summary>
    /// Returns the definition unchanged and ignores the template Guid.
    /// </summary>
    public Task<string> GetTemplateRecursive(Guid templateGuid, string definitionString) => Task.FromResult(definitionString);
}

public class LaneExerciseController : HephaistosSimpleControllerAbstract
{
    public ConcurrentQueue<HephaistosEvent> ExternalEvents { get; } = new();

    public LaneExerciseController(IHephaistosComponentFactory componentFactory) : base(componentFactory)
    {
        ControllerId = "ExerciseController";
    }

    protected override void ProcessInternalControllerEvent(HephaistosEvent controllerEvent)
    {
    }

    /// <summary>
    /// External events are only recorded, in arrival order, for tests to inspect; internal ones are
    /// dropped.
    /// </summary>
    protected override void ProcessExternalControllerEvent(HephaistosEvent controllerEvent)
    {
        ExternalEvents.Enqueue(controllerEvent);
    }
}

public class LaneExerciseContainer : HephaistosControllerContainerAbstract
{
    public LaneExerciseContainer(IServiceProvider serviceProvider) : base(typeof(LaneExerciseController), serviceProvider)
    {
        ControllerId = "Lanes";
    }

    public IHephaistosController SubController(string filter) => _subControllerDictionary[filter];

    protected override Task ProcessContainerEvent(HephaistosEvent containerEvent) => Task.CompletedTask;
}

public static class Wait
{
    /// <summary>
    /// Polls until the condition holds, at most the given seconds.
    /// </summary>
    public static async Task Until(Func<bool> condition, double seconds = 10)
    {
        var end = DateTime.UtcNow.AddSeconds(seconds);
        // The condition is tested before the clock, so a condition that already holds returns at
        // once, even with zero seconds. Each retry waits 20 ms, and an exception from the
        // condition propagates.
        while (!condition())
        {
            if (DateTime.UtcNow > end)
            {
                throw new TimeoutException("condition not met within " + seconds + " s");
            }
            await Task.Delay(20);
        }
    }
}
