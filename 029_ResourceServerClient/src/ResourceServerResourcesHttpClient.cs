namespace ResourceServer.Client;

using System.Net.Http;
using System.Text.Json;
using Caching;
using ProjectSettings;
using Services;
using Abstractions;
using Client.Abstractions;
using Client.Implementations;
using Framework.Json.SystemText;
using Microsoft.Extensions.Options;

/// <summary>
/// Represents the <see cref="ResourceServerResourcesHttpClient"/> for communication with Resource Kanopus
/// </summary>
public class ResourceServerResourcesHttpClient : IResourceServerResourcesClient
{
    /// <summary>
    /// <inheritdoc cref="Abstractions.IUserPicturesResourceArea"/>
    /// </summary>
    public IUserPicturesResourceArea UserPictures { get; }

    /// <summary>
    /// <inheritdoc cref="Abstractions.IFlagsResourceArea"/>
    /// </summary>
    public IFlagsResourceArea Flags { get; }

    /// <summary>
    /// <inheritdoc cref="Abstractions.ITargetsResourceArea"/>
    /// </summary>
    public ITargetsResourceArea Targets { get; }

    /// <summary>
    /// <inheritdoc cref="Abstractions.ICoreResourcesArea"/>
    /// </summary>
    public ICoreResourcesArea Core { get; }

    /// <summary>
    /// <inheritdoc cref="Abstractions.IUsersResourceArea"/>
    /// </summary>
    public IUsersResourceArea Users { get; }

    /// <summary>
    /// <inheritdoc cref="Client.Abstractions.IFavoriteExerciseSetsResourceArea"/>
    /// </summary>
    public IFavoriteExerciseSetsResourceArea FavoriteExerciseSets { get; }

    /// <summary>
    /// <inheritdoc cref="Abstractions.IHephaistosDefinitionsResourcesArea"/>
    /// </summary>
    public IHephaistosDefinitionsResourcesArea HephaistosDefinitions { get; }

    /// <summary>
    /// <inheritdoc cref="Abstractions.IGenericDefinitionResourceArea{TData,TKey}"/>
    /// </summary>
    public IGenericDefinitionResourceArea<string, KeyValuePair<Guid, string>> ExerciseDefinitions { get; }

    /// <summary>
    /// <inheritdoc cref="Abstractions.IWeaponDefinitionsResourceArea"/>
    /// </summary>
    public IWeaponDefinitionsResourceArea WeaponDefinitions { get; }

    /// <summary>
    /// <inheritdoc cref="Client.Abstractions.IPenaltyDefinitionsResourceArea"/>
    /// </summary>
    public IPenaltyDefinitionsResourceArea PenaltyDefinitions { get; }

    /// <summary>
    /// <inheritdoc cref="Abstractions.IHardwareTargetPicturesResourceArea"/>
    /// </summary>
    public IHardwareTargetPicturesResourceArea HardwareTargetPictures { get; }

    /// <summary>
    /// <inheritdoc cref="Client.Abstractions.ICustomTranslationsResourceArea"/>
    /// </summary>
    public ICustomTranslationsResourceArea CustomTranslations { get; }

    /// <summary>
    /// <inheritdoc cref="Client.Abstractions.IPackageArea"/>
    /// </summary>
    public IPackageArea PackageArea { get; }

    /// <summary>
    /// <inheritdoc cref="Client.Implementations.IScoreMethodsResourceArea"/>
    /// </summary>
    public IScoreMethodsResourceArea ScoreMethods { get; }

    /// <summary>
    /// Creates a new instance of <see cref="ResourceServerResourcesHttpClient"/>
    /// </summary>
    /// <param name="clientFactory">An instance of <see cref="IHttpClientFactory"/> auto injected by DI</param>
    /// <param name="genericResourceCache">An instance of <see cref="IGenericResourceCache"/> for Caching</param>
    /// <param name="settings">An instance of <see cref="ResourceServerClientSettings"/> auto injected by DI framework</param>
    /// <param name="resourceServerClientConnectivityHandler">An instance of <see cref="IResourceServerClientConnectivityHandler"/> for handling connectivity issues</param>
    public ResourceServerResourcesHttpClient(IHttpClientFactory clientFactory
        , IGenericResourceCache genericResourceCache
        , IOptions<ResourceServerClientSettings> settings
        , IResourceServerClientConnectivityHandler resourceServerClientConnectivityHandler)
    {
        // One serializer options instance is shared by every resource area, so all areas
        // deserialize alike.
        var jsonSerializerOptions = SystemTextOptions.Options;
        // Every area gets the same cache instance; WeaponDefinitionsResourceArea relies on that to
        // receive invalidation events for its own type.
        Core = new CoreResourceArea(genericResourceCache, clientFactory, settings, resourceServerClientConnectivityHandler, jsonSerializerOptions);
        Flags = new FlagsResourceArea(genericResourceCache, clientFactory, settings, resourceServerClientConnectivityHandler, jsonSerializerOptions);
        Targets = new TargetsResourceArea(genericResourceCache, clientFactory, settings, resourceServerClientConnectivityHandler, jsonSerializerOptions);
        Users = new UsersResourceArea(genericResourceCache, clientFactory, settings, resourceServerClientConnectivityHandler, jsonSerializerOptions);
        FavoriteExerciseSets = new FavoriteExerciseSetsResourceArea(genericResourceCache, clientFactory, settings, resourceServerClientConnectivityHandler, jsonSerializerOptions);
        HephaistosDefinitions = new HephaistosDefinitionsResourcesArea(genericResourceCache, clientFactory, settings, resourceServerClientConnectivityHandler, jsonSerializerOptions);
        ExerciseDefinitions = new ExerciseDefinitionsResourceArea(genericResourceCache, clientFactory, settings, resourceServerClientConnectivityHandler, jsonSerializerOptions);
        WeaponDefinitions = new WeaponDefinitionsResourceArea(genericResourceCache, clientFactory, settings, resourceServerClientConnectivityHandler, jsonSerializerOptions);
        PenaltyDefinitions = new PenaltyDefinitionsResourceArea(genericResourceCache, clientFactory, settings, resourceServerClientConnectivityHandler, jsonSerializerOptions);
        HardwareTargetPictures = new HardwareTargetPicturesResourceArea (genericResourceCache, clientFactory, settings, resourceServerClientConnectivityHandler, jsonSerializerOptions);
        UserPictures = new UserPicturesResourceArea(genericResourceCache, clientFactory, settings, resourceServerClientConnectivityHandler, jsonSerializerOptions);
        CustomTranslations = new CustomTranslationsResourceArea(genericResourceCache, clientFactory, settings, resourceServerClientConnectivityHandler, jsonSerializerOptions);
        // PackageArea takes only the factory and settings, so it has no caching and no
        // connectivity handling.
        PackageArea = new ResourceServer.Client.PackageArea(clientFactory, settings);
        ScoreMethods = new ResourceServer.Client.Client.Implementations.ScoreMethodsResourceArea(genericResourceCache, clientFactory, settings, resourceServerClientConnectivityHandler, jsonSerializerOptions);
    }
}
