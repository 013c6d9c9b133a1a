using ServiceInteractions.Domain.Communicator;
using ServiceInteractions.Domain.ServiceTypes.Server;

namespace RangeDevices.MinionSupport.ServiceInteractionLibraries.HsLsDetectionSystem
{
    /// <summary>
    /// Implements HsLsDetectionSystem interaction by providing the different ServiceTypes including the initialization method
    /// </summary>
    public class HsLsDetectionSystemServerLibrary
    {
        /// <summary>
        /// Adjustment and error state, seeded on initialization; names come from
        /// HsLsDetectionSystemNaming.
        /// </summary>
        public ServerServiceState<HsLsDetectionSystemStateContract> DetectionSystemState = new ServerServiceState<HsLsDetectionSystemStateContract>(HsLsDetectionSystemNaming.LibraryName, HsLsDetectionSystemNaming.Objects.DetectionSystemState);

        /// <summary>
        /// Adjustment request received from clients; it carries no initial value.
        /// </summary>
        public ServerServiceAction<AdjustmentActionProperties> ExecuteAdjustment = new ServerServiceAction<AdjustmentActionProperties>(HsLsDetectionSystemNaming.LibraryName, HsLsDetectionSystemNaming.Objects.ExecuteAdjustment);

        /// <summary>
        /// Server module initialization for the detection system
        /// </summary>
        /// <param name="communicator">reference to the communicator for communication with other devices</param>
        /// <param name="initialDetectionSystemState">initial state of the detection system</param>
        public void InitializeWithCommunicator(IServiceServerCommunicator communicator, HsLsDetectionSystemStateContract initialDetectionSystemState)
        {
            // The action is bound first, then the state is seeded with
            // initialDetectionSystemState, which clients read until the server changes it.
            ExecuteAdjustment.Initialize(communicator);
            DetectionSystemState.Initialize(communicator, initialDetectionSystemState);
        }
    }
}
