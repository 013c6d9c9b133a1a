/*
 * Carries the new hostname to HostnameChanged subscribers of SimpleHostnameResolver.
 */
namespace Telvedor.Common.Hostname;

public class HostnameChangedEventArgs
{
    public string Hostname { get; set; }
    public HostnameChangedEventArgs(string hostname)
    {
        Hostname = hostname;
    }
}
