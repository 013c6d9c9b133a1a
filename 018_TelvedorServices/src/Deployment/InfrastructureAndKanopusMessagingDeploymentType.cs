/*
 * Enumerates the two deployment variants available for the messaging setup.
 */
namespace Telvedor.Services.Deployment
{
    public enum InfrastructureAndKanopusMessagingDeploymentType
    {
        InfrastructureAndKanopus,

        UseRangesNorroZa
    }
}
