/*
 * Enumerates the supported choices for service-to-service authorization.
 */
namespace Telvedor.Services.Deployment
{
    public enum ServiceToServiceAuthorizationType
    {
        IdentityServerLocalhost,

        IdentityServerBravorioStyxRange,

        IdentityServerKubernetesInternal
    }
}
