/*
 * Serves the target effect generator's settings and set-effects action under the
 * TargetEffectGeneratorNaming names shared with the client library. The settings endpoint starts
 * from the contract passed to InitializeWithCommunicator, and the action needs only the
 * communicator.
 */
using ServiceInteractions.Domain.Communicator;
using ServiceInteractions.Domain.ServiceTypes;
using ServiceInteractions.Domain.ServiceTypes.Server;

namespace RangeDevices.MinionSupport.ServiceInteractionLibraries.TargetEffectGenerator
{
    public class TargetEffectGeneratorServerLibrary
    {
        public ServiceInteractions.Domain.ServiceTypes.Server.ServerServiceSettings<TargetEffectSettingsContract> TargetEffectSettings = new ServerServiceSettings<TargetEffectSettingsContract>(TargetEffectGeneratorNaming.LibraryName, TargetEffectGeneratorNaming.Objects.TargetEffectSettings);
        public ServiceInteractions.Domain.ServiceTypes.Server.ServerServiceAction<SetTargetEffectProperties> SetTargetEffects = new ServerServiceAction<SetTargetEffectProperties>(TargetEffectGeneratorNaming.LibraryName, TargetEffectGeneratorNaming.Objects.SetTargetEffects);

        /// <summary>
        /// The settings contract is passed through unchanged, so any null members in it stay unset.
        /// </summary>
        public void InitializeWithCommunicator(IServiceServerCommunicator communicator, TargetEffectSettingsContract targetEffectSettings)
        {
            TargetEffectSettings.Initialize(communicator, targetEffectSettings);
            SetTargetEffects.Initialize(communicator);
        }
    }
}
