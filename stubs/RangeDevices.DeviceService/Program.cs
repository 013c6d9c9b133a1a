// Entry point of the lane device service stand-in:
// dotnet run -- --mqtt-host 127.0.0.1 --mqtt-port 1883 --lane 1 --position 10m [--service targetdevice]

using Microsoft.Extensions.Options;
using NorroZa.Mqtt.Common.ProjectSettings;
using NorroZa.Mqtt.Kanopus.KanopusClient;
using NorroZa.Mqtt.Kanopus.ProjectSettings;
using RangeDevices.DeviceService;
using Serilog;

string Arg(string name, string fallback)
{
    var index = Array.IndexOf(args, "--" + name);
    return index >= 0 && index + 1 < args.Length ? args[index + 1] : fallback;
}

Log.Logger = new LoggerConfiguration().WriteTo.Console().CreateLogger();
var client = new KanopusNorroZaClient(Options.Create(new KanopusNorroZaSettings
{
    MqttNorroZaSettings = new MqttNorroZaSettings { MqttTcpServer = Arg("mqtt-host", "127.0.0.1"), MqttPort = int.Parse(Arg("mqtt-port", "1883")) }
}));
await client.Initialization;
new LaneDeviceService(client, int.Parse(Arg("lane", "1")), Arg("position", "10m"), Arg("service", "targetdevice")).Start();
Log.Information("Device service for lane {Lane} running; Ctrl+C ends it", Arg("lane", "1"));
var stop = new TaskCompletionSource();
Console.CancelKeyPress += (_, e) => { e.Cancel = true; stop.TrySetResult(); };
await stop.Task;
