namespace Telvedor.Common.ServiceInformations;

/// <summary>
/// The athlete monitor application as it reports its connection status.
/// </summary>
public static class AthleteMonitorApplication
{
    public const string ServiceName = "athletemonitor.application";
}
