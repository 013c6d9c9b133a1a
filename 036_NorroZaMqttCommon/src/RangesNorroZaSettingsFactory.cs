/*
 * Maps a cloud environment to broker settings: Alpha and Stage each get their own host, and any
 * other value falls through to the default host. All three use port 8584 instead of the settings
 * default of 1883, and all leave keep-alive unset.
 */
using BrireVel.Common.ProjectSettings;
using NorroZa.Mqtt.Common.ProjectSettings;

namespace NorroZa.Mqtt.Common;

public static class RangesNorroZaSettingsFactory
{
    public static MqttNorroZaSettings Create(SCloudEnvironmentSettings environment)
    {
        return environment switch
        {
            SCloudEnvironmentSettings.Alpha  => new MqttNorroZaSettings { MqttTcpServer = "alpha.rangeservice.example",  MqttPort = 8584 },
            SCloudEnvironmentSettings.Stage  => new MqttNorroZaSettings { MqttTcpServer = "stage.rangeservice.example",  MqttPort = 8584 },
            _ =>                                new MqttNorroZaSettings { MqttTcpServer = "rangeservice.example",         MqttPort = 8584 }
        };
    }
}
