/*
 * Builds a topic of the form
 * [specifier/]domain/(request|information)/service/library/object[/position]. Only the service,
 * library and object names are lowercased, and the optional position suffix comes from the
 * positioning object.
 */
namespace ServiceInteractions.Domain.Extensions;

public static class TopicBuilderExtensions
{
    public static string BuildMqttTopic(string messageDomain, string domainSpecifier, string serviceName, string libraryName, string objectName, bool request, IPositioning positioning)
    {
        var prefix = GetSubscribeTopicHeader(messageDomain, domainSpecifier);

        var requestType = GetRequestType(request);

        // Example: domain "svc", specifier "plant", names "Pump", "Lib" and "Valve", request false
        // and an empty appendix give "plant/svc/information/pump/lib/valve".
        var topic = prefix + "/" + requestType + "/" + serviceName.ToLower() + "/" + libraryName.ToLower() + "/" + objectName.ToLower();

        var positionAppendix = positioning.GetPositionAppendix();
        if (!string.IsNullOrEmpty(positionAppendix))
            topic += "/" + positionAppendix;

        return topic;
    }

    private static string GetRequestType(bool request)
    {
        if (request)
        {
            return "request";
        }

        return "information";
    }

    private static string GetSubscribeTopicHeader(string messageDomain, string domainSpecifier)
    {
        // A null or empty specifier drops the leading segment.
        if (!string.IsNullOrEmpty(domainSpecifier))
            return domainSpecifier + "/" + messageDomain;

        return messageDomain;
    }
}
