// Stands in for the resource server, which is not in the code. Serves over HTTP the routes that
// ResourceServer.Client's areas call for core data, flags, targets, users, penalties, weapons,
// definitions, custom translations and user pictures, answering from what it stores (see
// ResourceServerStore). With --mqtt-host/--mqtt-port it also runs the MQTT side, the code's own
// ResourcesServerLibrary over a MqttServiceServerCommunicator: it reports itself ready and
// announces every change it stores. Binds 127.0.0.1 only; JSON as the client reads it
// (SystemTextOptions).

using System.Text.Json;
using System.Text.Json.Nodes;
using Artemis.Common.DataModels;
using Framework.Common.Pagination;
using Framework.Json.SystemText;
using Microsoft.Extensions.Options;
using NorroZa.Mqtt.Common.ProjectSettings;
using NorroZa.Mqtt.Kanopus.KanopusClient;
using NorroZa.Mqtt.Kanopus.ProjectSettings;
using RangeDevices.Common.Models;
using ResourceServer.Common.Models;
using ResourceServer.Common.Models.Enums;
using ResourceServer.Common.Models.Resources;
using ResourceServer.Common.ModelSearchContracts;
using ResourceServer.ServiceInteractionLibrary;
using ServiceInteractions.Domain.Communicator.Mqtt;
using ResourceServerInformation = Telvedor.Common.ServiceInformations.ResourceServer;

namespace ResourceServer.WebApi;

public static class ResourceServerStandIn
{
    public const string DefaultUrl = "http://127.0.0.1:8576";

    public static async Task<WebApplication> CreateAsync(string[] args)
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

        var store = new ResourceServerStore();
        var dataFile = builder.Configuration["data"];
        if (!string.IsNullOrEmpty(dataFile))
            store.Load(JsonNode.Parse(File.ReadAllText(dataFile))!);

        var notifier = new ResourceNotifier();
        var mqttHost = builder.Configuration["mqtt-host"];
        if (!string.IsNullOrEmpty(mqttHost))
            await notifier.ConnectAsync(mqttHost, int.Parse(builder.Configuration["mqtt-port"] ?? "1883"));

        builder.Services.AddSingleton(store);
        builder.Services.AddSingleton(notifier);
        var app = builder.Build();
        MapCore(app, store);
        MapFlagsAndTargets(app, store);
        MapUsers(app, store, notifier);
        MapDefinitions(app, store, notifier);
        MapUserPictures(app, store, notifier);
        app.Lifetime.ApplicationStopping.Register(notifier.Dispose);
        return app;
    }

    private static IResult Json(object value) => Results.Text(JsonSerializer.Serialize(value, SystemTextOptions.Options), "application/json");

    private static async Task<T> Read<T>(HttpRequest request) => await JsonSerializer.DeserializeAsync<T>(request.Body, SystemTextOptions.Options);

    private static void MapCore(WebApplication app, ResourceServerStore store)
    {
        app.MapGet("api/integration/db-size", () => Json(new GetDbSizeResponse { SizeInBytes = store.SizeInBytes() }));
        // Status 2 is HealthStatus.Healthy in the client's HealthCheckResponse.
        app.MapGet("health-check", () => Json(new
        {
            HostName = Environment.MachineName,
            Details = new[] { new { HealthCheck = "Store", Status = 2, Description = "In-memory store", Details = Array.Empty<string>() } }
        }));
    }

    private static void MapFlagsAndTargets(WebApplication app, ResourceServerStore store)
    {
        app.MapGet("api/integration/v1/flag-resource/{flagId:guid}", (Guid flagId) =>
            store.Flags.TryGetValue(flagId, out var flag) ? Json(new TargetContentResponse { Id = flag.Id, Content = flag.Content }) : Results.NotFound());
        app.MapGet("api/integration/v2/flags/{nation}", (string nation) =>
        {
            var flag = store.Flags.Values.FirstOrDefault(f => string.Equals(f.Nation, nation, StringComparison.OrdinalIgnoreCase));
            return flag == null ? Results.NotFound() : Json(new TargetContentResponse { Id = flag.Id, Content = flag.Content });
        });
        app.MapGet("api/integration/v2/targets/{targetId:guid}", (Guid targetId) =>
            store.Targets.TryGetValue(targetId, out var svg) ? Json(new TargetContentResponse { Id = targetId, Content = svg }) : Results.NotFound());
        app.MapGet("api/integration/target-list", () => Json(store.TargetList.Values.ToList()));
    }

    private static void MapUsers(WebApplication app, ResourceServerStore store, ResourceNotifier notifier)
    {
        // The stand-in keeps no system users, so getSystemUsers changes nothing.
        app.MapGet("api/integration/users/all", () => Json(new UsersLookupResponse { Users = store.OrderedUsers(null).Cast<UserDataModel>().ToList() }));
        // One page: Skip users left out, then at most Take (all when Take is 0); Filter is a text
        // the names or the user id contain. Sort is not read.
        app.MapPost("api/integration/users/all", async (HttpRequest request) =>
        {
            var search = (await Read<JsonObject>(request))!;
            IEnumerable<UserDatabaseModel> page = store.OrderedUsers((string)search["Filter"]).Skip((int?)search["Skip"] ?? 0);
            if ((int?)search["Take"] > 0)
                page = page.Take((int)search["Take"]!);
            return Json(new UsersLookupResponse { Users = page.Cast<UserDataModel>().ToList() });
        });
        app.MapGet("api/integration/users/id/{dbId:guid}", (Guid dbId) =>
            store.Users.TryGetValue(dbId, out var user) ? Json(user) : Results.NotFound());
        app.MapGet("api/integration/users/lookup/{userId}", (string userId) =>
            Json(store.OrderedUsers(null).Where(u => u.MemberId == userId).Cast<UserDataModel>().ToList()));
        // An empty organization id finds the user in any organization.
        app.MapGet("api/integration/users/{userId}", (string userId, Guid organizationId) =>
        {
            var user = store.OrderedUsers(null).FirstOrDefault(u => u.MemberId == userId && (organizationId == Guid.Empty || u.OrganizationId == organizationId));
            return user == null ? Results.NotFound() : Json(user);
        });

        app.MapGet("api/UserEditingIntegration/users", (int take, int skip, string filter) =>
        {
            var users = store.OrderedUsers(filter);
            IEnumerable<UserDatabaseModel> page = users.Skip(skip);
            if (take > 0)
                page = page.Take(take);
            return Json(new GetAllUsersResponse { Users = page.Select(ResourceServerStore.ToContract).ToList(), TotalCount = users.Count });
        });
        app.MapPost("api/UserEditingIntegration/users", async (HttpRequest request) =>
        {
            var created = store.AddUser(await Read<CreateUserContract>(request));
            await notifier.ChangedAsync(ResourceType.User, ResourceOperationType.Create, created.DatabaseId);
            return Json(new CreateUpdateUserContract { Id = created.DatabaseId });
        });
        app.MapPut("api/UserEditingIntegration/users", async (HttpRequest request) =>
        {
            var user = await Read<UserContract>(request);
            if (!store.Users.TryGetValue(user.Id, out var stored))
                return Results.NotFound();
            stored.MemberId = user.UserId ?? string.Empty;
            stored.OrganizationId = user.OrganizationId;
            stored.Name = user.Name ?? string.Empty;
            stored.FirstName = user.FirstName ?? string.Empty;
            await notifier.ChangedAsync(ResourceType.User, ResourceOperationType.Update, user.Id);
            return Json(new CreateUpdateUserContract { Id = user.Id });
        });
        app.MapDelete("api/UserEditingIntegration/users/{id:guid}", async (Guid id) =>
        {
            if (!store.Users.TryRemove(id, out var removed))
                return Results.NotFound();
            // The deleted users go with the notice as JSON, as the notification client reads them.
            var deleted = Newtonsoft.Json.JsonConvert.SerializeObject(new List<UserContract> { ResourceServerStore.ToContract(removed) });
            await notifier.ChangedAsync(ResourceType.User, ResourceOperationType.Delete, id, deleted);
            return Results.Ok();
        });
        app.MapGet("api/UserEditingIntegration/organization/users/{organizationId:guid}", (Guid organizationId) =>
            Json(new GetOrganizationUsersResponse { Users = store.OrderedUsers(null).Where(u => u.OrganizationId == organizationId).Select(ResourceServerStore.ToContract).ToList() }));
    }

    private static void MapDefinitions(WebApplication app, ResourceServerStore store, ResourceNotifier notifier)
    {
        app.MapGet("api/integration/penalties/{id:guid}", (Guid id) =>
            store.Penalties.TryGetValue(id, out var penalty) ? Json(penalty) : Results.NotFound());
        app.MapGet("api/integration/penalties", () => Json(store.Penalties.Values.OrderBy(p => p.Rule).ToList()));
        app.MapPost("api/integration/penalties", async (HttpRequest request) =>
        {
            var penalty = await Read<PenaltyModel>(request);
            penalty.Id = Guid.NewGuid();
            store.Penalties[penalty.Id] = penalty;
            await notifier.ChangedAsync(ResourceType.Penalties, ResourceOperationType.Create, penalty.Id);
            return Results.Ok();
        });

        app.MapGet("api/integration/weapons/id-name-list", (string category) =>
            Json(Weapons(store, category).Select(w => new KeyValuePair<Guid, string>(Guid.Parse((string)w["Id"]!), (string)w["Name"])).ToList()));
        app.MapGet("api/integration/weapons/{id:guid}", (Guid id) =>
            store.Weapons.TryGetValue(id, out var weapon) ? Results.Text(weapon.ToJsonString(), "application/json") : Results.NotFound());
        app.MapGet("api/integration/weapons", (string category) => Results.Text(new JsonArray(Weapons(store, category).Select(w => w.DeepClone()).ToArray()).ToJsonString(), "application/json"));

        app.MapGet("api/integration/definitions/{id:guid}", (Guid id) =>
            store.Definitions.TryGetValue(id, out var definition) ? Results.Text(definition, "application/json") : Results.NotFound());
        app.MapGet("api/integration/custom-translations/{languageIdentifier}", (string languageIdentifier) =>
            store.CustomTranslations.TryGetValue(languageIdentifier, out var translations) ? Json(translations) : Results.NotFound());
    }

    private static IEnumerable<JsonObject> Weapons(ResourceServerStore store, string category) =>
        store.Weapons.Values.Where(w => category == null || (string)w["Category"] == category).OrderBy(w => (string)w["Name"]);

    private static void MapUserPictures(WebApplication app, ResourceServerStore store, ResourceNotifier notifier)
    {
        const string route = "api/integration/user-pictures";
        app.MapMethods(route + "/{id:guid}", new[] { "GET", "HEAD" }, (Guid id) =>
            store.Pictures.TryGetValue(id, out var picture) ? Results.File(picture.Content, picture.ContentType, picture.FileName) : Results.NotFound());
        app.MapGet(route, (Guid organizationId, string identifier) =>
        {
            var found = store.Pictures.Values.Where(p => p.OrganizationId == organizationId && p.Identifier == identifier)
                .Select(p => new ResourceTextAndCommentRepresentation { Id = p.Id, Text = p.FileName, Comment = p.Identifier }).ToList();
            return Json(new PagedResult<ResourceTextAndCommentRepresentation> { Items = found, TotalCount = found.Count });
        });
        app.MapPost(route, async (HttpRequest request) =>
        {
            var form = await request.ReadFormAsync();
            var file = form.Files["file"];
            if (file == null || !Guid.TryParse(form["organizationId"], out var organizationId))
                return Results.BadRequest();
            using var content = new MemoryStream();
            await file.CopyToAsync(content);
            var picture = new ResourceServerStore.Picture(Guid.NewGuid(), organizationId, form["identifier"], file.FileName,
                string.IsNullOrEmpty(file.ContentType) ? "application/octet-stream" : file.ContentType, content.ToArray());
            store.Pictures[picture.Id] = picture;
            await notifier.ChangedAsync(ResourceType.UserPicture, ResourceOperationType.Create, picture.Id);
            return Json(picture.Id);
        });
        app.MapDelete(route + "/{id:guid}", async (Guid id) =>
        {
            if (!store.Pictures.TryRemove(id, out _))
                return Results.NotFound();
            await notifier.ChangedAsync(ResourceType.UserPicture, ResourceOperationType.Delete, id);
            return Results.Ok();
        });
    }
}

/// <summary>
/// The MQTT side: the code's ResourcesServerLibrary on the resource server's service name. Without
/// a broker it does nothing.
/// </summary>
public class ResourceNotifier : IDisposable
{
    private KanopusNorroZaClient _client;
    private MqttServiceServerCommunicator _communicator;

    public ResourcesServerLibrary Library { get; private set; }

    public async Task ConnectAsync(string host, int port)
    {
        _client = new KanopusNorroZaClient(Options.Create(new KanopusNorroZaSettings
        {
            MqttNorroZaSettings = new MqttNorroZaSettings { MqttTcpServer = host, MqttPort = port }
        }));
        await _client.Initialization;
        _communicator = new MqttServiceServerCommunicator(_client, ResourceServerInformation.ServiceName, new SingletonPositioning());
        Library = new ResourcesServerLibrary();
        Library.InitializeWithCommunicator(_communicator);
        await Library.ResourceServerReadyState.SetStateAsync(new ResourceServerReadyContract { Ready = true }, DateTimeOffset.Now);
    }

    public async Task ChangedAsync(ResourceType type, ResourceOperationType operation, Guid id, string additionalData = null)
    {
        if (Library == null)
            return;
        await Library[type].FireEventAsync(new ResourceServerModelContract
        {
            Ids = new[] { id },
            Type = type,
            Operation = operation,
            AdditionalData = additionalData
        }, DateTimeOffset.Now);
    }

    public void Dispose()
    {
        _communicator?.Dispose();
        _client?.Dispose();
    }
}
