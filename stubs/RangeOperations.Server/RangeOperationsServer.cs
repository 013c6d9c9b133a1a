// Stands in for the range operations service, which is not in the code. An ASP.NET Core minimal
// API on 127.0.0.1 serving the routes RangeOperations.Client calls (user sessions per lane,
// suspended exercises, active exercise collections, exercise data with active connection, the
// exercise result of a lane, result signing), answering from what it was sent or loaded (--data);
// the result of a lane is stored by a PUT of its route, and a lane without one answers 404; and
// 028's RangeOperationsNotificationServerLibrary on the broker for the readiness state and change
// events.

using System.Text.Json;
using System.Text.Json.Nodes;
using Framework.Json.SystemText;
using RangeOperations.Common.Models;
using RangeOperations.Common.Models.Contracts;
using RangeOperations.Common.Models.Contracts.Signing;
using ResourceServer.Common.Models;

namespace RangeOperations.Server;

public static class RangeOperationsServer
{
    public const string DefaultUrl = "http://127.0.0.1:8601";

    /// <summary>
    /// Arguments: --urls (127.0.0.1 only), --mqtt-host / --mqtt-port of the broker, --data file.json.
    /// The store and the notifier are services of the returned application.
    /// </summary>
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

        var store = new RangeOperationsStore();
        var dataFile = builder.Configuration["data"];
        if (!string.IsNullOrEmpty(dataFile))
            store.Load(JsonNode.Parse(File.ReadAllText(dataFile))!);
        builder.Services.AddSingleton(store);
        builder.Services.AddSingleton<RangeOperationsNotifier>();
        builder.Services.AddHostedService(provider => provider.GetRequiredService<RangeOperationsNotifier>());

        var app = builder.Build();

        app.MapPost("/api/v1/usersession/start-guest-session", (HttpRequest request, bool suppressPredefinedExercise) =>
            Answer(request, (SessionRequest body) => store.StartSession(body.Lane, null, true, suppressPredefinedExercise)));
        app.MapPost("/api/v1/usersession/start-user-session", (HttpRequest request, bool suppressPredefinedExercise) =>
            Answer(request, (SessionRequest body) => store.StartSession(body.Lane, body.User, false, suppressPredefinedExercise)));
        app.MapPost("/api/v1/usersession/stop-user-session/{sessionId:guid}", (Guid sessionId) =>
            Answer(() => store.StopSession(sessionId)));

        app.MapPost("/api/v1/exercise/run-suspended-exercise-on-lane/{lane:int}/{exerciseResultId:guid}", (int lane, Guid exerciseResultId) =>
            Answer(() => store.RunSuspendedExercise(lane, exerciseResultId)));
        app.MapPost("/api/v1/exercise/get-active-exercise-collection", (HttpRequest request) =>
            Answer(request, (GetActiveExerciseCollectionRequest body) => store.GetActiveExerciseCollection(body.Lane)));
        app.MapGet("/api/v1/exercise/get-exercise-data-and-active-connection/{assignmentId:guid}", (Guid assignmentId) =>
        {
            var data = store.GetExerciseForAssignment(assignmentId);
            return data == null ? Results.NotFound() : Json(data);
        });
        app.MapGet("/api/v1/exercise/get-exercise-lane-result/{lane:int}", (int lane) =>
            store.GetLaneResult(lane) is { } result ? Json(SingleItemResponse<ExerciseResponse>.Build(result)) : Results.NotFound());
        app.MapPut("/api/v1/exercise/get-exercise-lane-result/{lane:int}", (HttpRequest request, int lane) =>
            Answer(request, (ExerciseResponse body) => store.SetLaneResult(lane, body)));

        app.MapGet("/api/v1/exerciseresultsigning/get-signed-exercise-result/{exerciseId:guid}", (Guid exerciseId) =>
            Answer(() => Json(store.Sign(exerciseId))));
        app.MapPost("/api/v1/exerciseresultsigning/setup-private-rsakey-for-signing", (HttpRequest request) =>
            Answer(request, (SetupPrivateRSAKeyForSigningRequest body) => store.SetSigningKey(body.PrivateKeyAsPEM)));

        return app;
    }

    private static IResult Json(object value) =>
        Results.Text(JsonSerializer.Serialize(value, SystemTextOptions.Options), "application/json");

    /// <summary>
    /// Reads the body with the shared options, runs the action and answers its result as JSON
    /// (no content for a void action); a refusal answers its ApiError and status.
    /// </summary>
    private static async Task<IResult> Answer<TBody>(HttpRequest request, Func<TBody, object?> action)
    {
        TBody? body;
        try
        {
            body = await JsonSerializer.DeserializeAsync<TBody>(request.Body, SystemTextOptions.Options);
        }
        catch (JsonException)
        {
            body = default;
        }
        if (body == null)
            return Results.BadRequest();
        return Answer(() => action(body) is { } result ? Json(result) : Results.NoContent());
    }

    private static async Task<IResult> Answer<TBody>(HttpRequest request, Action<TBody> action) =>
        await Answer<TBody>(request, body => { action(body); return null; });

    private static IResult Answer(Action action) => Answer(() => { action(); return Results.NoContent(); });

    private static IResult Answer(Func<IResult> action)
    {
        try
        {
            return action();
        }
        catch (RangeOperationsRefusal refusal)
        {
            return Results.Text(JsonSerializer.Serialize(refusal.Error, SystemTextOptions.Options), "application/json",
                statusCode: refusal.StatusCode);
        }
    }
}
