/*
 * Server-side counterpart of the client library, hosting the same events, action and states under
 * the same library and object names. Callers use one of two setup methods. Both initialize the
 * objects in the same order and seed ResultData and ViewData with initial strings wrapped in a
 * DataContract. The async method awaits the action and both states.
 */
using ServiceInteractions.Domain.Communicator;
using ServiceInteractions.Domain.ServiceTypes.Server;

namespace Hephaistos.Common.HephaistosControllerServiceInteractionLibrary
{
    public class HephaistosControllerServerLibrary
    {
        /// <summary>
        /// Synchronous setup; here the action and both states use their non-async Initialize
        /// overloads.
        /// </summary>
        public void InitializeWithCommunicator(IServiceServerCommunicator communicator, string initialResultData, string initialViewData)
        {
            EventFired.Initialize(communicator);
            ErrorFired.Initialize(communicator);
            ProcessEvent.Initialize(communicator);
            EventProcessed.Initialize(communicator);
            ResultData.Initialize(communicator, new DataContract{Data = initialResultData});
            ViewData.Initialize(communicator, new DataContract{Data = initialViewData});
            
        }
        
        public async Task InitializeWithCommunicatorAsync(IServiceServerCommunicator communicator, string initialResultData, string initialViewData)
        {
            EventFired.Initialize(communicator);
            ErrorFired.Initialize(communicator);
            await ProcessEvent.InitializeAsync(communicator);
            EventProcessed.Initialize(communicator);
            await ResultData.InitializeAsync(communicator, new DataContract{Data = initialResultData});
            await ViewData.InitializeAsync(communicator, new DataContract{Data = initialViewData});
            
        }

        /// <summary>
        /// Public fields built at construction, so they can be referenced before setup, but they
        /// are initialized only by one of the setup methods.
        /// </summary>
        public ServerServiceEvent<HephaistosEventContract> EventFired = new(HephaistosControllerNaming.LibraryName, HephaistosControllerNaming.Objects.EventFired);
        public ServerServiceEvent<HephaistosErrorContract> ErrorFired = new(HephaistosControllerNaming.LibraryName, HephaistosControllerNaming.Objects.ErrorFired);
        public ServerServiceAction<HephaistosEventContract> ProcessEvent = new(HephaistosControllerNaming.LibraryName, HephaistosControllerNaming.Objects.ProcessEvent);
        public ServerServiceEvent<HephaistosEventProcessedContract> EventProcessed = new(HephaistosControllerNaming.LibraryName, HephaistosControllerNaming.Objects.EventProcessed);

        public ServerServiceState<DataContract> ResultData = new(HephaistosControllerNaming.LibraryName,
            HephaistosControllerNaming.Objects.ResultData);
        public ServerServiceState<DataContract> ViewData = new(HephaistosControllerNaming.LibraryName,
            HephaistosControllerNaming.Objects.ViewData);
    }
}
