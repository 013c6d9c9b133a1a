/*
 * Client-side proxy for a controller service that exposes one action for sending events, three
 * event feeds and two state objects, all addressed by the shared library and object names.
 * InitializeWithCommunicator must run first: it stores the communicator and wires up only
 * ProcessEvent, so events can be sent right away. Each feed or state is wired separately by its
 * own Subscribe method, which reuses the stored communicator and then sets a matching connected
 * flag.
 */
using Hephaistos.Common.Models;
using ServiceInteractions.Domain.Communicator;
using ServiceInteractions.Domain.ServiceTypes.Client;

namespace Hephaistos.Common.HephaistosControllerServiceInteractionLibrary;

public class HephaistosControllerClientLibrary
{
    /// <summary>
    /// Set by InitializeWithCommunicator and read by every Subscribe method; stays null until then.
    /// </summary>
    private IServiceClientCommunicator? _communicator;
    /// <summary>
    /// Each connected flag starts false and is set only after its Initialize call returns, so an
    /// Initialize that throws leaves the flag false.
    /// </summary>
    public bool ResultDataConnected { get; private set; } = false;

    public bool ViewDataConnected {get;private set;} = false;
    
    public bool EventFeedConnected { get; private set; } = false;
    
    public bool EventProcessedFeedConnected { get; private set; } = false;
    
    public bool ErrorFeedConnected {get;private set;} = false;

    public void InitializeWithCommunicator(IServiceClientCommunicator communicator)
    {
        _communicator = communicator;
        ProcessEvent.Initialize(_communicator);
    }

    /// <summary>
    /// Relies on InitializeWithCommunicator having run, because the stored communicator is passed
    /// with the null-forgiving operator; calling this twice calls Initialize again and leaves the
    /// flag true.
    /// </summary>
    public void SubscribeToResultData()
    {
        ResultData.Initialize(_communicator!);
        ResultDataConnected = true;
    }

    public void SubscribeToViewData()
    {
        ViewData.Initialize(_communicator!);
        ViewDataConnected = true;
    }
    
    public void SubscribeToEventFeed()
    {
        EventFired.Initialize(_communicator!);
        EventFeedConnected = true;
    }
    
    public void SubscribeToEventProcessedFeed()
    {
        EventProcessed.Initialize(_communicator!);
        EventProcessedFeedConnected = true;
    }

    public void SubscribeToErrorFeed()
    {
        ErrorFired.Initialize(_communicator!);
        ErrorFeedConnected = true;
    }

    /// <summary>
    /// Created at construction with the same library and object names the server library uses, so
    /// the client and server objects pair up by name.
    /// </summary>
    public ClientServiceAction<HephaistosEventContract> ProcessEvent { get;
        private set; } = new(HephaistosControllerNaming.LibraryName,
        HephaistosControllerNaming.Objects.ProcessEvent);

    public ClientServiceEvent<HephaistosEventProcessedContract> EventProcessed { get; private set; } = new(HephaistosControllerNaming.LibraryName,
        HephaistosControllerNaming.Objects.EventProcessed);

    public ClientServiceEvent<HephaistosEventContract> EventFired { get; private set; } = new(HephaistosControllerNaming.LibraryName,
        HephaistosControllerNaming.Objects.EventFired);

    public ClientServiceEvent<HephaistosErrorContract> ErrorFired { get; private set; } = new(HephaistosControllerNaming.LibraryName,
        HephaistosControllerNaming.Objects.ErrorFired);

    public ClientServiceState<DataContract> ResultData { get; private set; } = new(HephaistosControllerNaming.LibraryName,
        HephaistosControllerNaming.Objects.ResultData);

    public ClientServiceState<DataContract> ViewData { get; private set; } = new(HephaistosControllerNaming.LibraryName,
        HephaistosControllerNaming.Objects.ViewData);
}

/// <summary>
/// Carries the data as one string, which defaults to empty rather than null.
/// </summary>
public class DataContract
{
    public string Data { get; set; }=String.Empty;
}

public class HephaistosEventContract
{
    public HephaistosEvent Event { get; set; }
}

public class HephaistosErrorContract
{
    public HephaistosError Error { get; set; }
}

public class HephaistosEventProcessedContract
{
    public HephaistosControllerEventProcessed EventResult { get; set; }
}
