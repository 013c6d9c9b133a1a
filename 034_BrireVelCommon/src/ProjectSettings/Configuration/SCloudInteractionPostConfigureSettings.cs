/*
 * Base class for post-configure steps that adjust another options type from the shared
 * SCloudInteractionSettings. The cloud settings are read once in the constructor, and each later
 * PostConfigure call hands them, along with the options instance, to the subclass hook.
 */
using Microsoft.Extensions.Options;

namespace BrireVel.Common.ProjectSettings.Configuration
{
    public abstract class SCloudInteractionPostConfigureSettings<TSettings> : IPostConfigureOptions<TSettings> where TSettings : class
    {
        private readonly SCloudInteractionSettings _sCloudInteractionSettings;

        protected abstract void PostConfigureServiceSettings(SCloudInteractionSettings cloudInteractionSettings, TSettings options);

        protected SCloudInteractionPostConfigureSettings(IOptions<SCloudInteractionSettings> sCloudInteractionSettings)
        {
            _sCloudInteractionSettings = sCloudInteractionSettings.Value;
        }

        /// <summary>
        /// The options name is ignored, so named and unnamed TSettings instances get the same
        /// adjustment.
        /// </summary>
        public void PostConfigure(string name, TSettings options)
        {
            PostConfigureServiceSettings(_sCloudInteractionSettings, options);
        }
    }
}
