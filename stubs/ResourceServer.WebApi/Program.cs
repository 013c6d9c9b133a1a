// Entry point of the resource server stand-in:
// dotnet run -- --urls http://127.0.0.1:8576 [--data file.json] [--mqtt-host 127.0.0.1 --mqtt-port 1883]

var app = await ResourceServer.WebApi.ResourceServerStandIn.CreateAsync(args);
await app.RunAsync();
