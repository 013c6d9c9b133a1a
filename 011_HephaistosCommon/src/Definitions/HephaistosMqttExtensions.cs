/*
 * Three static name strings; as fields rather than constants, they are read at runtime and not
 * inlined into callers.
 */
namespace Hephaistos.Common.Definitions;

public static class HephaistosMqttExtensions
{
    public static string ProcessEvent = "ProcessEvent";
    public static string EventFired = "EventFired";
    public static string ResultData = "ResultData";
}
