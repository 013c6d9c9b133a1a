/*
 * Maps an environment to the hub's base URL on port 8081, ending in a slash.
 */
using BrireVel.Common.ProjectSettings;

namespace BrireVel.Common
{
    public class RangeCloudServicesSettingsFactory
    {
        public static string Create(SCloudEnvironmentSettings environment)
        {
            // Localhost and any undefined value fall back to the production URL instead of
            // throwing, unlike SCloudUriRetriever.GetHost.
            return environment switch {
                SCloudEnvironmentSettings.Prod => "https://rangehub.example:8081/",
                SCloudEnvironmentSettings.Stage => "https://stage.rangehub.example:8081/",
                SCloudEnvironmentSettings.Alpha => "https://alpha.rangehub.example:8081/",
                _ => "https://rangehub.example:8081/"
            };
        }
    }
}
