/*
 * Its only value starts at 1, so the default value 0 names no member.
 */
namespace NorroZa.Mqtt.Infrastructure.Models.BravorioUpdate;

public enum MessageType
{
    RegisterDevice = 1
}
