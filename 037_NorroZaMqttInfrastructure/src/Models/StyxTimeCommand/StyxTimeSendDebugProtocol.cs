/*
 * Transports numbered from 0, so an unset value defaults to Udp.
 */
namespace NorroZa.Mqtt.Infrastructure.Models.StyxTimeCommand;

public enum StyxTimeSendDebugProtocol
{
    Udp = 0,
    Tcp = 1,
    Mqtt = 2,
}
