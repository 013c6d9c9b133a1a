/*
 * Deployment configuration bound from JSON, where StringEnumConverter makes each enum read and
 * write as its member name rather than its number.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Telvedor.Services.Deployment;

namespace Telvedor.Services.ProjectSettings
{
    public class DeploymentSettings
    {
        #region Public Properties

        [JsonConverter(typeof(StringEnumConverter))] public InfrastructureAndKanopusMessagingDeploymentType InfrastructureAndKanopusMessagingDeploymentType { get; set; }

        /// <summary>
        /// When the setting is absent this defaults to IdentityServerBravorioStyxRange, a value
        /// EnvironmentHelper classifies as non-cloud.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public UserAuthorizationType UserAuthorizationType { get; set; } =
                        UserAuthorizationType.IdentityServerBravorioStyxRange;

        [JsonConverter(typeof(StringEnumConverter))]
        public ServiceToServiceAuthorizationType ServiceToServiceAuthorizationType { get; set; } = ServiceToServiceAuthorizationType.IdentityServerBravorioStyxRange;
        #endregion
    }
}
