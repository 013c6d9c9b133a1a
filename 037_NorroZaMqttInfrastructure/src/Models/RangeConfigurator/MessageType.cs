namespace NorroZa.Mqtt.Infrastructure.Models.RangeConfigurator;

/// <summary>
/// The numbers are sent over the wire, so never renumber or reuse a value. This enum shares its
/// name with the BravorioUpdate one.
/// </summary>
public enum MessageType
{
    RegisterDevice = 1,
    RegisterServiceWarnings = 2,
    DeleteServiceWarnings = 3,
    UpdateServiceInformation = 4,

    ProposeDevices = 5,

    ConfigurationChanged = 6,

    ServiceDiscovery = 7,

    GroupDiscovery = 8,

    Wink = 9,

    HealthStatus = 10,

    RegisterOwnDeviceAndService = 11,

    WarningsDiscovery = 12,

    UpdateServiceWarnings = 13,

    ServerRequestsAllServicesToRegister = 14,

    DeviceRegistrationCompleted = 15,

    ResendAllServiceWarnings = 16,
}
