/*
 * Gives a client access to the target effect generator's settings and its set-effects action. Both
 * are named through TargetEffectGeneratorNaming so they match the server library, and
 * InitializeWithCommunicator binds the two to one communicator.
 */
using ServiceInteractions.Domain.Communicator;
using ServiceInteractions.Domain.ServiceTypes.Client;

namespace RangeDevices.MinionSupport.ServiceInteractionLibraries.TargetEffectGenerator
{
    public class TargetEffectGeneratorClientLibrary
    {
        public ServiceInteractions.Domain.ServiceTypes.Client.ClientServiceSettings<TargetEffectSettingsContract> TargetEffectSettings = new ClientServiceSettings<TargetEffectSettingsContract>(TargetEffectGeneratorNaming.LibraryName, TargetEffectGeneratorNaming.Objects.TargetEffectSettings);
        public ServiceInteractions.Domain.ServiceTypes.Client.ClientServiceAction<SetTargetEffectProperties> SetTargetEffects = new ClientServiceAction<SetTargetEffectProperties>(TargetEffectGeneratorNaming.LibraryName, TargetEffectGeneratorNaming.Objects.SetTargetEffects);

        public void InitializeWithCommunicator(IServiceClientCommunicator communicator)
        {
            TargetEffectSettings.Initialize(communicator);
            SetTargetEffects.Initialize(communicator);
        }
    }

    public class TargetEffectSettingsContract
    {
        /// <summary>
        /// Each setting is nullable, so a contract can carry some values and leave others unset,
        /// for example only an intensity with both flags null.
        /// </summary>
        public double? IlluminationIntensity { get; set; }
        public bool? ReturnFireEnabled { get; set; }
        public bool? StaticIlluminationEnabled { get; set; }
    }

    public class SetTargetEffectProperties
    {
        public TargetEffectTypes Type { get; set; }
    }
}
