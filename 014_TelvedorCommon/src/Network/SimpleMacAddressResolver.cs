/*
 * Supplies this device's MAC address as colon-separated lowercase hex, plus an IP address. The
 * spoof constructor stores the given values; the parameterless one resolves at construction, and
 * GetMacAddress resolves again whenever the stored MAC is empty. Resolution prefers the interface
 * that holds a 172.20. address, otherwise the first up, non-loopback interface, with Ethernet and
 * Wi-Fi ranked first.
 */
using System.Net.NetworkInformation;
using System.Net.Sockets;
using Telvedor.Common.Exceptions;
using Telvedor.Common.Interfaces;
using Serilog;

namespace Telvedor.Common.Network;

public class SimpleMacAddressResolver : IMacAddressResolver
{
    /// <summary>
    /// A marker placed in _ipAddress before resolution; GetMacAddressBytes replaces it with a found
    /// address, and a spoof IP given to the constructor is left alone.
    /// </summary>
    private const string SetIpAddress = "SetIpAddress";

    private string _macAddress;
    private string _ipAddress = string.Empty;

    public SimpleMacAddressResolver(string spoofMacAddress, string spoofIpAddress = "")
    {
        _macAddress = spoofMacAddress;
        _ipAddress = spoofIpAddress;
    }
    
    /// <summary>
    /// Resolution throws MacAddressResolverException when no interface qualifies, so this
    /// constructor can throw.
    /// </summary>
    public SimpleMacAddressResolver()
    {
        SetFirstRunningNetworkInterfaceMacAddressOrDefault();
    }
    
    public string GetMacAddress()
    {
        // Happens when the spoof constructor got an empty MAC; resolution then sets the marker, so
        // any spoof IP is replaced by a resolved one.
        if (string.IsNullOrEmpty(_macAddress))
        {
            SetFirstRunningNetworkInterfaceMacAddressOrDefault();
        }
        
        if (string.IsNullOrEmpty(_macAddress))
        {
            throw new MacAddressResolverException();
        }
        
        Log.Debug("{class} Mac Address for Device: {Macaddress}", GetType().Name, _macAddress);
        return _macAddress;
    }

    /// <summary>
    /// Retrieves the MAC address of the current device in bytes.
    /// </summary>
    /// <returns>The MAC address of the device in bytes.</returns>
    /// <exception cref="MacAddressResolverException">Thrown when the MAC address retrieval fails.</exception>
    public byte[] GetMacAddressBytes()
    {
        var availableInterfaces = NetworkInterface.GetAllNetworkInterfaces().ToList();
        Log.Debug("All network interfaces found: {Count}", availableInterfaces.Count);

        // Interfaces that are not Up, and then loopback ones, are dropped before ordering.
        var operational = availableInterfaces.Where(n => n.OperationalStatus == OperationalStatus.Up).ToList();
        Log.Debug("Operational (Up) interfaces: {Count}", operational.Count);

        var nonLoopback = operational.Where(n => n.NetworkInterfaceType != NetworkInterfaceType.Loopback).ToList();
        Log.Debug("Non-loopback interfaces: {Count}", nonLoopback.Count);

        // Sorting on a bool with OrderByDescending puts true first, and the sort is stable, so
        // Ethernet and Wi-Fi keep their enumeration order ahead of every other type.
        var inOrder = nonLoopback
            .OrderByDescending(n =>
                n.NetworkInterfaceType == NetworkInterfaceType.Ethernet ||
                n.NetworkInterfaceType == NetworkInterfaceType.Wireless80211)
            .ToList();

        Log.Debug("Ordered interfaces (Ethernet/Wireless prioritized):");
        foreach (var ni in inOrder)
        {
            Log.Debug("Ordered Interface: {Name}, Type: {Type}, MAC: {Mac}", ni.Name, ni.NetworkInterfaceType,
                ni.GetPhysicalAddress());
        }

        var firstUp = inOrder.FirstOrDefault();

        // The first ordered interface only supplies the fallback MAC; with no qualifying interface
        // this throws instead of returning null.
        var address = firstUp?.GetPhysicalAddress().GetAddressBytes();
        if (address is null)
        {
            Log.Error("No MAC address found. Null value returned from GetPhysicalAddress.");
            throw new MacAddressResolverException();
        }


        // get nic with styx ip address
        var nicWithStyxIpAddress =
            inOrder.FirstOrDefault(x =>
                x.GetIPProperties().UnicastAddresses.Any(y => y.Address.ToString().StartsWith("172.20.")));
        // First cannot miss here, because the interface was chosen by the same prefix test.
        var styxIpAddress =
            nicWithStyxIpAddress?.GetIPProperties().UnicastAddresses
                .First(y => y.Address.ToString().StartsWith("172.20."))
                .Address.ToString();

        Log.Debug("First interface with STYX IP address ({IpAddress}): {Interface}",
            styxIpAddress, nicWithStyxIpAddress?.GetPhysicalAddress().ToString());

        if (_ipAddress == SetIpAddress)
        {
            // Without a STYX address, the first IPv4 address of the first ordered interface is
            // used; if that interface has none, _ipAddress becomes null.
            _ipAddress = styxIpAddress ?? inOrder.FirstOrDefault()?.GetIPProperties()
                .UnicastAddresses
                .FirstOrDefault(ip => ip.Address.AddressFamily == AddressFamily.InterNetwork)?.Address.ToString();
        }

        // The STYX interface's MAC wins: an Ethernet port listed first loses to a later card that
        // holds 172.20.1.5.
        var resolvedMacAddress = nicWithStyxIpAddress?.GetPhysicalAddress().GetAddressBytes() ?? address;
        Log.Debug("Resolved MAC address: {MacAddress}", resolvedMacAddress);
        return resolvedMacAddress;
    }

        private void SetFirstRunningNetworkInterfaceMacAddressOrDefault()
        {
            _ipAddress = SetIpAddress;
            var address = GetMacAddressBytes();
            
            if (address == null)
            {
                _macAddress = string.Empty;
                Log.Warning("No MAC address could be set as default. Address is null.");
                return;
            }
            
            // For example, bytes 0xAB and 0x01 become "AB:01", then "ab:01".
            _macAddress = string.Join(":", address.Select(b => b.ToString("X2"))).ToLower();
            Log.Debug("Set default MAC address to: {MacAddress}", _macAddress);
        }
    
    public string GetIpAddress()
    {
        return _ipAddress;
    }
}
