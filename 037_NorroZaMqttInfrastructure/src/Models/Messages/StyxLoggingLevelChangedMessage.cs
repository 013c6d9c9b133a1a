/*
 * Message carrying a Serilog level written in JSON by name. The empty constructor lets
 * deserializers create it, and WithMembers marks every member as implicitly used.
 */
using System.Text.Json.Serialization;
using JetBrains.Annotations;
using Serilog.Events;

namespace NorroZa.Mqtt.Infrastructure.Models.Messages;

[UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
public class StyxLoggingLevelChangedMessage
{
    [JsonConverter(typeof(JsonStringEnumConverter))]
    public LogEventLevel RangeLogLevel { get; set; }

    /// <summary>
    /// If the level is absent from the JSON, the property keeps LogEventLevel's default value,
    /// Verbose.
    /// </summary>
    public StyxLoggingLevelChangedMessage()
    {
    }

    public StyxLoggingLevelChangedMessage(LogEventLevel logEventLevel)
    {
        RangeLogLevel = logEventLevel;
    }
}
