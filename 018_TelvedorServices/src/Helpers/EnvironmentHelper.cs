/*
 * Classifies a deployment by its user authorization type: the two IdentityServer range and
 * localhost types count as non-cloud, and every other value counts as cloud.
 */
using Telvedor.Services.Deployment;

namespace Telvedor.Services.Helpers
{
    public static class EnvironmentHelper
    {
        public static bool IsCloudDeployment(UserAuthorizationType authType)
        {
            if (authType == UserAuthorizationType.IdentityServerBravorioStyxRange ||
                authType == UserAuthorizationType.IdentityServerLocalhost)
            {
                return false;
            }
            return true;
        }
    }
}
