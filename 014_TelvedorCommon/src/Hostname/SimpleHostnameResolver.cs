/*
 * Holds the current hostname, starting from the constructor value, and raises HostnameChanged on
 * every update, even when the value is unchanged.
 */
using Telvedor.Common.Interfaces;

namespace Telvedor.Common.Hostname;

public class SimpleHostnameResolver : HostnameAppendixGenerator, IHostnameResolver
{
    public string Hostname { get; private set; }
    
    public event EventHandler<HostnameChangedEventArgs> HostnameChanged;
    
    public SimpleHostnameResolver(string defaultHostname)
    {
        Hostname = defaultHostname;
    }

    public void Update(string hostname)
    {
        Hostname = hostname;
        HostnameChanged?.Invoke(this, new HostnameChangedEventArgs(hostname));
    }
    
    public void UpdateWithHostnameAppendix(string deviceName, string hostnameAppendix)
    {
        // Both parts are lower-cased, so "Gate" with "-lane002" becomes "gate-lane002".
        Update($"{deviceName.ToLower()}{hostnameAppendix.ToLower()}");
    }
}
