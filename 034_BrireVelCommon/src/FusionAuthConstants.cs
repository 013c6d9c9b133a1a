/*
 * Holds the port that SCloudUriRetriever.GetFusionAuthUrl puts on the URL it builds.
 */
namespace BrireVel.Common
{
    public static class FusionAuthConstants
    {
        public const int Port = 8597;
    }
}
