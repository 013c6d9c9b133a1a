/*
 * Lists the cloud environments that the URL builders switch on, and adds a shortcut that checks
 * whether the settings target Alpha.
 */
namespace BrireVel.Common.ProjectSettings
{
    public enum SCloudEnvironmentSettings
    {
        Alpha,
        Stage,
        Prod,
        Localhost
    }

    public static class SCloudEnvironmentSettingsExtensions
    {
        public static bool IsAlpha(this SCloudInteractionSettings sCloudInteractionSettings)
        {
            return sCloudInteractionSettings.SCloudEnvironmentSettings == SCloudEnvironmentSettings.Alpha;
        }
    }
}
