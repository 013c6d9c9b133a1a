/*
 * Finds and caches the IPv4 and MAC address of the interface on the 172.20.x.x network. Each wait
 * method returns a cached value at once; otherwise it retries FindAddress every five seconds with
 * no timeout, storing both values on success. FindAddress returns the first 172.20. address found
 * on Ethernet or Wi-Fi interfaces, and falls back to the first other address only when
 * IgnoreValidity is set or on Windows.
 */
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using Telvedor.Common.Exceptions;
using Serilog;
using AddressFamily = System.Net.Sockets.AddressFamily;

namespace Telvedor.Common.Network;

public class IPStyxNetworkInterface : Interfaces.IIPNetworkInterface
{
    private const string DebugName = "IPStyxNetworkInterface";
    /// <summary>
    /// IPAddress.None marks "no address yet"; NetworkReady and WaitForValidIpAddress both treat it
    /// as missing.
    /// </summary>
    private IPAddress _address = IPAddress.None;
    private string _macAddress;

    /// <summary>
    /// When true, FindAddress accepts an address outside 172.20.; WaitForValidMacAddress sets it on
    /// Windows or under RuntimeHelper.NoCheck.
    /// </summary>
    public bool IgnoreValidity { get; set; } = false;

    public bool NetworkReady()
    {
        return _address != null && !Equals(_address, IPAddress.None);
    }

    public async Task<IPAddress> WaitForValidIpAddress()
    {
        if (_address != null && !_address.Equals(IPAddress.None))
            return _address;

        // Reaching here means nothing is cached, so on Windows or with NoCheck this returns
        // IPAddress.None without any search.
        if (RuntimeHelper.RunsOnWindows || RuntimeHelper.NoCheck)
        {
            Log.Debug("{Class} Windows oder debug mode - ignoring valid STYX ip", DebugName);
            return _address!;
        }

        while (true)
        {
            try
            {
                var result = FindAddress();
                _address = result.IpAddress;
                _macAddress = result.MacAddress;
                Log.Information("Obtained valid STYX IP address {ipAddress}", _address);
                return _address;
            }
            catch (Exception)
            {
                Log.Debug("{Class} No valid STYX IP address found yet.", DebugName);
            }

            await Task.Delay(5_000);
        }
    }

    public async Task<string> WaitForValidMacAddress()
    {
        // Unlike the IP path, Windows and NoCheck do not skip the search here; they only let
        // FindAddress fall back to a non-STYX address.
        if (RuntimeHelper.RunsOnWindows || RuntimeHelper.NoCheck)
        {
            IgnoreValidity = true;
        }
        
        // A MAC cached by an earlier WaitForValidIpAddress call is reused.
        if (_macAddress != null)
            return _macAddress;

        while (true)
        {
            try
            {
                var result = FindAddress();
                _address = result.IpAddress;
                _macAddress = result.MacAddress;
                Log.Information("Obtained valid STYX Mac Address {macAddress}", _macAddress);
                return _macAddress;
            }
            catch (Exception)
            {
                Log.Debug("{Class} No valid STYX Mac Address found yet.", DebugName);
            }

            await Task.Delay(5_000);
        }
    }

    private StyxIpInterface FindAddress()
    {
        try
        {
            using Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.IP);
            // Connecting a datagram socket sends no packet; it only fixes a local endpoint, and if
            // it throws, this attempt fails through the outer catch.
            socket.Connect("172.20.0.1", 0xFFFA);
            if (!(socket.LocalEndPoint is IPEndPoint))
                throw new StyxNetworkException("Received end point is not a IPEndPoint");

            StyxIpInterface? backupAddress = null;

            foreach (var address in GetAddressesFromMultipleInterfaces())
            {
                if (address.IpAddress.ToString().StartsWith("172.20."))
                {
                    return address;
                }
                else if (backupAddress == null)
                {
                    backupAddress = address;
                }
            }

            if (IgnoreValidity || RuntimeHelper.RunsOnWindows)
            {
                return backupAddress!;
            }
            else
            {
                Log.Debug("{Class} No Local STYX IP found and matches pattern \"172.20.*.*\"", DebugName);
                throw new StyxNetworkException("No received IP address is not a valid Styx IP address");
            }
        }
        catch (Exception e)
        {
            // The StyxNetworkException thrown above is also caught here and wrapped again, so
            // callers always see this outer message.
            throw new StyxNetworkException("Failed to find STYX IP address", e);
        }
    }

    private IEnumerable<StyxIpInterface> GetAddressesFromMultipleInterfaces()
    {
        var interfaces = new List<StyxIpInterface>();

        foreach (var item in NetworkInterface.GetAllNetworkInterfaces())
        {
            // Only Ethernet and Wi-Fi interfaces are considered, whatever their operational
            // status.
            if (item.NetworkInterfaceType == NetworkInterfaceType.Wireless80211 ||
                item.NetworkInterfaceType == NetworkInterfaceType.Ethernet)
            {
                Log.Debug("{Class} Found network interface {Name}", DebugName, item.Name);
                foreach (var ip in item.GetIPProperties().UnicastAddresses)
                {
                    if (ip.Address.AddressFamily == AddressFamily.InterNetwork)
                    {
                        // Each IPv4 address gets its own entry paired with its interface's MAC, so
                        // one interface can yield several.
                        interfaces.Add(new StyxIpInterface(item.GetPhysicalAddress().ToString(), ip.Address));
                        Log.Verbose("{Class} IP address {Address}", DebugName, ip.Address);
                    }
                }
            }
        }

        return interfaces;
    }
}

internal class StyxIpInterface
{
    public string MacAddress { get; }
    public IPAddress IpAddress { get; }

    public StyxIpInterface(string macAddress, IPAddress ipAddress)
    {
        MacAddress = macAddress;
        IpAddress = ipAddress;
    }
}
