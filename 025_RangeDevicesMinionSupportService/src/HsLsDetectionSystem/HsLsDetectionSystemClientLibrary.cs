using ServiceInteractions.Domain.Communicator;
using ServiceInteractions.Domain.ServiceTypes.Client;

namespace RangeDevices.MinionSupport.ServiceInteractionLibraries.HsLsDetectionSystem
{
    /// <summary>
    /// Implements HsLsDetectionSystem interaction as client by providing the different ServiceTypes including the initialization method
    /// </summary>
    public class HsLsDetectionSystemClientLibrary
    {
        /// <summary>
        /// Current adjustment and error state, published by the server library.
        /// </summary>
        public ClientServiceState<HsLsDetectionSystemStateContract> DetectionSystemState = new ClientServiceState<HsLsDetectionSystemStateContract>(HsLsDetectionSystemNaming.LibraryName, HsLsDetectionSystemNaming.Objects.DetectionSystemState);

        /// <summary>
        /// Requests a sawtooth or bw adjustment; its outcome shows up in the state above.
        /// </summary>
        public ClientServiceAction<AdjustmentActionProperties> ExecuteAdjustment = new ClientServiceAction<AdjustmentActionProperties>(HsLsDetectionSystemNaming.LibraryName, HsLsDetectionSystemNaming.Objects.ExecuteAdjustment);

        /// <summary>
        /// Client module initialization for the detection system
        /// </summary>
        /// <param name="communicator">reference to the communicator for communication with other devices</param>
        public void InitializeWithCommunicator(IServiceClientCommunicator communicator)
        {
            // Both names come from HsLsDetectionSystemNaming, which keeps them equal to the server
            // library.
            ExecuteAdjustment.Initialize(communicator);
            DetectionSystemState.Initialize(communicator);
        }
    }
}
