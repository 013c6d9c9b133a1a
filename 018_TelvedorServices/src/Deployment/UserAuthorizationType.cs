/*
 * Enumerates the user authorization setups a deployment can choose between, one member per
 * provider and environment.
 */
namespace Telvedor.Services.Deployment
{
    public enum UserAuthorizationType
    {
        IdentityServerLocalhost,

        IdentityServerBravorioStyxRange,

        FusionAuthLocalhost,

        FusionAuthAlpha,

        FusionAuthStage,

        FusionAuthProduction
    }
}
