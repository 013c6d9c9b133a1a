namespace Telvedor.Common.ServiceInformations;

/// <summary>
/// The resource server as it is addressed in service interaction topics.
/// </summary>
public static class ResourceServer
{
    public const string ServiceName = "resourceserver";
}
