/*
 * Value-equality key pairing a serial number with a service name. The constructor rejects null or
 * empty parts and the fields are readonly, so Equals and GetHashCode never meet a null.
 */
namespace NorroZa.Mqtt.Infrastructure.Services.ServiceConnection;

public class ConnectionStatusCompositeKey
{
    private readonly string _serviceName;
    private readonly string _serialNumber;

    public ConnectionStatusCompositeKey(string serialNumber, string serviceName)
    {
        if (string.IsNullOrEmpty(serialNumber))
        {
            throw new Exceptions.InvalidConnectionStatusCompositeKeyException("Serial number cannot be null or empty string.");
        }
        if (string.IsNullOrEmpty(serviceName))
        {
            throw new Exceptions.InvalidConnectionStatusCompositeKeyException("Service name cannot be null or empty string.");
        }
        _serialNumber = serialNumber;
        _serviceName = serviceName;
    }

    public override bool Equals(object obj)
    {
        // Two keys are equal only when both strings match with ordinal, case-sensitive comparison.
        return obj is ConnectionStatusCompositeKey key && _serviceName == key._serviceName && _serialNumber == key._serialNumber;
    }

    public override int GetHashCode()
    {
        var serviceNameHashCode = _serviceName.GetHashCode();
        var serialNumberHashCode = _serialNumber.GetHashCode();
        // Mixes the two hashes with seed 23 and multiplier 397, serial number first, so swapping
        // the strings gives a different result. For example, hashes 1 and 2 give (9131 + 1) * 397
        // + 2 = 3625406. Overflow wraps silently in the default unchecked context.
        return (((23 * 397) + serialNumberHashCode) * 397) + serviceNameHashCode;
    }
}
