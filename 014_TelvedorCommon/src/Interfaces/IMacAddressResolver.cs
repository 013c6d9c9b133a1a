namespace Telvedor.Common.Interfaces;

/// <summary>
/// Supplies the local MAC address as text or bytes, plus the IPv4 address.
/// </summary>
public interface IMacAddressResolver
{
    /// <summary>
    /// Gets the localhost mac address.
    /// </summary>
    string GetMacAddress();

    /// <summary>
    /// Gets the localhost mac address as a byte array.
    /// </summary>
    byte[] GetMacAddressBytes();

    /// <summary>
    /// Gets the local-host IP address of the device in the IPv4 format.
    /// </summary>
    string GetIpAddress();
}
