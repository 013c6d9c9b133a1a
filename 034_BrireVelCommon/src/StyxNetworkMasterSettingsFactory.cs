/*
 * Maps an environment to the hub address on port 8081, with no trailing slash.
 */
using BrireVel.Common.ProjectSettings;

namespace BrireVel.Common
{
    public class StyxNetworkMasterSettingsFactory
    {
        public static string Create(SCloudEnvironmentSettings environment)
        {
            // Localhost and undefined values fall back to the production address.
            return environment switch {
                SCloudEnvironmentSettings.Prod => "https://rangehub.example:8081",
                SCloudEnvironmentSettings.Stage => "https://stage.rangehub.example:8081",
                SCloudEnvironmentSettings.Alpha => "https://alpha.rangehub.example:8081",
                _ => "https://rangehub.example:8081"
            };
        }
    }
}
