/*
 * Holds the fixed topic segments and service names used in topic strings. The server communicator
 * joins DomainName, then ServerRequest or ClientInformation, then the lowercased service and
 * library names.
 */
namespace ServiceInteractions.Domain.Communicator.Mqtt
{
    public static class ServiceInteractionDefinitions
    {
        public const string DomainNameSpecific = "serviceinteractionspecific";
        public const string DomainName = "serviceinteraction";
        public const string ClientInformation = "information";
        public const string ServerRequest = "request";
    }

    /// <summary>
    /// Service names are already lowercase, matching the lowercasing applied when topics are built.
    /// </summary>
    public static class ServiceInteractionServiceNameDefinitions
    {
        public const string Exercise = "exercise";
        public const string Competition = "competition";
        public const string DocumentGeneratorService = "documentgeneratorservice";
        public const string AthleteMonitor = "athletemonitor";
        public const string RangeOperations = "rangeoperations";
        public const string Timer = "timer";
    }
}
