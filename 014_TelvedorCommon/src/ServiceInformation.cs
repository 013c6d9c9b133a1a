namespace Telvedor.Common;

/// <summary>
/// Describes the service a process offers: the name it reports on the network (discovery and
/// connection status), a name for display and an optional description.
/// </summary>
public class ServiceInformation
{
    public string ServiceName { get; }

    public string DisplayName { get; }

    public string Description { get; }

    public ServiceInformation(string serviceName, string displayName, string description)
    {
        ServiceName = serviceName;
        DisplayName = displayName;
        Description = description;
    }
}
