/*
 * Message carrying an optional environment setting, written in JSON by its enum name. A missing
 * value stays null rather than taking the enum's first member.
 */
using System.Text.Json.Serialization;
using BrireVel.Common.ProjectSettings;

namespace NorroZa.Mqtt.Infrastructure.Models.Messages;

public class SCloudInteractionChangedMessage
{
    [JsonConverter(typeof(JsonStringEnumConverter))]
    public SCloudEnvironmentSettings? SCloudEnvironment { get; set; }

    public SCloudInteractionChangedMessage(SCloudEnvironmentSettings? sCloudEnvironment)
    {
        SCloudEnvironment = sCloudEnvironment;
    }
}
