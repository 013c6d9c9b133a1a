// Stands in for the range configurator's range information HTTP API, which is not in the code.
// Serves the three routes RangeConfigurator.RangeInformationClient calls, answering from what it
// was given: a data file (--data file.json with "rangeInformation", "warnings" and
// "lanesDistances") and/or PUTs of the same routes. Binds 127.0.0.1 only.

using System.Text.Json.Nodes;

namespace RangeConfigurator.RangeInformationServer;

public static class RangeInformationServer
{
    public const string DefaultUrl = "http://127.0.0.1:8563";

    public static WebApplication Create(string[] args)
    {
        var builder = WebApplication.CreateBuilder(args);
        var urls = builder.Configuration["urls"];
        if (string.IsNullOrEmpty(urls))
            urls = DefaultUrl;
        foreach (var url in urls.Split(';'))
        {
            if (new Uri(url).Host != "127.0.0.1")
                throw new ArgumentException($"Only 127.0.0.1 may be bound, not {url}");
        }
        builder.WebHost.UseUrls(urls);

        var store = new RangeInformationStore();
        var dataFile = builder.Configuration["data"];
        if (!string.IsNullOrEmpty(dataFile))
            store.Load(JsonNode.Parse(File.ReadAllText(dataFile))!);

        var app = builder.Build();
        MapRoute(app, "api/range-information", store, RangeInformationStore.RangeInformation, wrapped: false);
        MapRoute(app, "v1/Service/export-warnings", store, RangeInformationStore.Warnings, wrapped: true);
        MapRoute(app, "v1/Service/export-lanes-distances", store, RangeInformationStore.LanesDistances, wrapped: true);
        return app;
    }

    /// <summary>
    /// GET answers the stored JSON (404 while nothing is stored); the export routes wrap it in the
    /// GenericResponse form { status, response }. PUT stores the body.
    /// </summary>
    private static void MapRoute(WebApplication app, string route, RangeInformationStore store, string key, bool wrapped)
    {
        app.MapGet(route, () =>
        {
            var stored = store.Get(key);
            if (stored == null)
                return Results.NotFound();
            var body = wrapped ? new JsonObject { ["status"] = "Success", ["response"] = stored } : stored;
            return Results.Text(body.ToJsonString(), "application/json");
        });
        app.MapPut(route, async (HttpRequest request) =>
        {
            var node = await JsonNode.ParseAsync(request.Body);
            if (node == null)
                return Results.BadRequest();
            store.Set(key, node);
            return Results.NoContent();
        });
    }
}

public class RangeInformationStore
{
    public const string RangeInformation = "rangeInformation";
    public const string Warnings = "warnings";
    public const string LanesDistances = "lanesDistances";

    private readonly Dictionary<string, JsonNode> _data = new();

    public void Load(JsonNode data)
    {
        foreach (var key in new[] { RangeInformation, Warnings, LanesDistances })
        {
            var value = data[key];
            if (value != null)
                Set(key, value);
        }
    }

    public void Set(string key, JsonNode value)
    {
        lock (_data)
            _data[key] = value.DeepClone();
    }

    public JsonNode? Get(string key)
    {
        lock (_data)
            return _data.TryGetValue(key, out var value) ? value.DeepClone() : null;
    }
}
