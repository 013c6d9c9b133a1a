// Entry point of the range information stand-in: dotnet run -- --urls http://127.0.0.1:8563 --data file.json

RangeConfigurator.RangeInformationServer.RangeInformationServer.Create(args).Run();
