/*
 * Holds the target cloud environment, which is Prod when configuration leaves it unset.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace BrireVel.Common.ProjectSettings
{
    public class SCloudInteractionSettings
    {
        /// <summary>
        /// Serialized as the member name, such as "Stage", not its number.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public SCloudEnvironmentSettings SCloudEnvironmentSettings { get; set; } = SCloudEnvironmentSettings.Prod;
    }
}
