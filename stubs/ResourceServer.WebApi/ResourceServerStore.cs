// Stands in for the resource server's storage: what the HTTP routes receive is kept here in memory
// and answered from; a data file (--data) can fill it at start.

using System.Collections.Concurrent;
using System.Text.Json;
using System.Text.Json.Nodes;
using Artemis.Common.DataModels;
using Framework.Json.SystemText;
using ResourceServer.Common.Models;
using ResourceServer.Common.Models.Resources;

namespace ResourceServer.WebApi;

public class ResourceServerStore
{
    public record Flag(Guid Id, string Nation, byte[] Content);

    public record Picture(Guid Id, Guid OrganizationId, string Identifier, string FileName, string ContentType, byte[] Content);

    public ConcurrentDictionary<Guid, Flag> Flags { get; } = new();
    public ConcurrentDictionary<Guid, byte[]> Targets { get; } = new();
    public ConcurrentDictionary<Guid, StaticResourceContract> TargetList { get; } = new();
    public ConcurrentDictionary<Guid, UserDatabaseModel> Users { get; } = new();
    public ConcurrentDictionary<Guid, PenaltyModel> Penalties { get; } = new();
    public ConcurrentDictionary<Guid, JsonObject> Weapons { get; } = new();
    public ConcurrentDictionary<Guid, string> Definitions { get; } = new();
    public ConcurrentDictionary<string, CustomTranslationsContract> CustomTranslations { get; } = new();
    public ConcurrentDictionary<Guid, Picture> Pictures { get; } = new();

    public void AddFlag(Guid id, string nation, byte[] content) => Flags[id] = new Flag(id, nation, content);

    public void AddTarget(Guid id, string name, string svg)
    {
        Targets[id] = System.Text.Encoding.UTF8.GetBytes(svg);
        TargetList[id] = new StaticResourceContract { DbId = id, Name = name, FileName = name + ".svg" };
    }

    public UserDatabaseModel AddUser(CreateUserContract user)
    {
        var stored = new UserDatabaseModel
        {
            DatabaseId = Guid.NewGuid(),
            MemberId = user.UserId ?? string.Empty,
            OrganizationId = user.OrganizationId,
            Name = user.Name ?? string.Empty,
            FirstName = user.FirstName ?? string.Empty
        };
        Users[stored.DatabaseId] = stored;
        return stored;
    }

    public static UserContract ToContract(UserDatabaseModel user) => new()
    {
        Id = user.DatabaseId,
        UserId = user.MemberId,
        OrganizationId = user.OrganizationId,
        Name = user.Name,
        FirstName = user.FirstName
    };

    /// <summary>
    /// Users in a stable order (name, first name, user id), filtered by a text that one of those or
    /// the display name contains.
    /// </summary>
    public List<UserDatabaseModel> OrderedUsers(string filter)
    {
        return Users.Values
            .Where(u => string.IsNullOrEmpty(filter)
                        || new[] { u.Name, u.FirstName, u.MemberId, u.DisplayName }.Any(t => t?.Contains(filter, StringComparison.OrdinalIgnoreCase) == true))
            .OrderBy(u => u.Name, StringComparer.OrdinalIgnoreCase)
            .ThenBy(u => u.FirstName, StringComparer.OrdinalIgnoreCase)
            .ThenBy(u => u.MemberId, StringComparer.Ordinal)
            .ToList();
    }

    /// <summary>
    /// Bytes held: stored pictures and contents plus the JSON of the stored records.
    /// </summary>
    public long SizeInBytes()
    {
        long size = Flags.Values.Sum(f => (long)f.Content.Length) + Targets.Values.Sum(t => (long)t.Length)
                    + Pictures.Values.Sum(p => (long)p.Content.Length) + Definitions.Values.Sum(d => (long)d.Length);
        foreach (var records in new object[] { Users.Values, Penalties.Values, Weapons.Values, CustomTranslations.Values, TargetList.Values })
            size += JsonSerializer.SerializeToUtf8Bytes(records, SystemTextOptions.Options).Length;
        return size;
    }

    /// <summary>
    /// Reads a data file: { "flags": [{Id, Nation, Content(base64)}], "targets": [{Id, Name, Svg}],
    /// "users": [CreateUserContract], "penalties": [{Id, Rule, Description, DeductionValue}],
    /// "weapons": [Weapon], "definitions": [{Id, Definition(JSON)}], "customTranslations":
    /// [{Id, LanguageIdentifier, Translations}] }. Every part is optional.
    /// </summary>
    public void Load(JsonNode data)
    {
        foreach (var flag in data["flags"]?.AsArray() ?? new JsonArray())
            AddFlag(Guid.Parse((string)flag!["Id"]!), (string)flag["Nation"], Convert.FromBase64String((string)flag["Content"]!));
        foreach (var target in data["targets"]?.AsArray() ?? new JsonArray())
            AddTarget(Guid.Parse((string)target!["Id"]!), (string)target["Name"], (string)target["Svg"]!);
        foreach (var user in data["users"]?.AsArray() ?? new JsonArray())
            AddUser(user.Deserialize<CreateUserContract>(SystemTextOptions.Options)!);
        foreach (var penalty in data["penalties"]?.AsArray() ?? new JsonArray())
        {
            var model = penalty.Deserialize<PenaltyModel>(SystemTextOptions.Options)!;
            Penalties[model.Id] = model;
        }
        foreach (var weapon in data["weapons"]?.AsArray() ?? new JsonArray())
            Weapons[Guid.Parse((string)weapon!["Id"]!)] = weapon.DeepClone().AsObject();
        foreach (var definition in data["definitions"]?.AsArray() ?? new JsonArray())
            Definitions[Guid.Parse((string)definition!["Id"]!)] = definition["Definition"]!.ToJsonString();
        foreach (var translations in data["customTranslations"]?.AsArray() ?? new JsonArray())
        {
            var contract = translations.Deserialize<CustomTranslationsContract>(SystemTextOptions.Options)!;
            CustomTranslations[contract.LanguageIdentifier] = contract;
        }
    }
}
