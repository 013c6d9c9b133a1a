// Entry point of the range operations stand-in:
// dotnet run -- --urls http://127.0.0.1:8601 --mqtt-host 127.0.0.1 --mqtt-port 1883 [--data file.json]

RangeOperations.Server.RangeOperationsServer.Create(args).Run();
