namespace ResourceServer.Client;

using ProjectSettings;
using Services;

/// <summary>
/// Represents Registration Options for <see cref="ServiceCollectionExtensions"/> auto registration of <see cref="IResourceServerResourcesClient"/>
/// </summary>
public class ResourceServerClientRegistrationOptions : IResourceServerClientRegistrationOptions
{
    /// <summary>
    /// Represents the possible configured levels for registration
    /// </summary>
    public enum RegistrationLevels
    {
        /// <summary>
        /// Only Resources Client will be registered and visible in DI framework
        /// </summary>
        ResourcesClientOnly,

        /// <summary>
        /// Resources Client and Notification Client will be registered and visible in DI framework
        /// </summary>
        ResourcesAndNotificationClient
    }

    /// <summary>
    /// Represents the possible valid handlers for connectivity errors 
    /// </summary>
    public enum ConnectivityHandlerTypes
    {
        /// <summary>
        /// <inheritdoc cref="ResourceServerClientDefaultConnectivityHandler"/>
        /// </summary>
        Default,
        /// <summary>
        /// <inheritdoc cref="ResourceServerBravorioErrorBasedClientConnectivityHandler"/>
        /// </summary>
        BravorioErrorHandlerBased,
        /// <summary>
        /// <inheritdoc cref="IResourceServerClientConnectivityHandler"/>
        /// </summary>
        Custom
    }

    /// <summary>
    /// Represents the configured <see cref="RegistrationLevels"/>
    /// </summary>
    public RegistrationLevels RegistrationLevel { get; private set; }

    /// <summary>
    /// <inheritdoc cref="ConnectivityHandlerTypes"/>
    /// </summary>
    public ConnectivityHandlerTypes? ConnectivityHandlerType { get; private set; }

    /// <summary>
    /// Represents the type if an implementation of <see cref="IResourceServerClientConnectivityHandler"/>
    /// </summary>
    public Type? CustomConnectivityHandlerType { get; private set; }

    /// <summary>
    /// <inheritdoc cref="IResourceServerClientRegistrationOptions.AddNotificationClient"/>
    /// </summary>
    public void AddNotificationClient()
    {
        // Calling this cannot be undone; without it the level stays at the enum default,
        // ResourcesClientOnly.
        RegistrationLevel = RegistrationLevels.ResourcesAndNotificationClient;
    }

    /// <summary>
    /// <inheritdoc cref="IResourceServerClientRegistrationOptions.UseDefaultConnectivityErrorHandler"/>
    /// </summary>
    public void UseDefaultConnectivityErrorHandler()
    {
        // Each Use… method overwrites the previous choice, so the last call made in the
        // configuration action wins.
        ConnectivityHandlerType = ConnectivityHandlerTypes.Default;
    }

    /// <summary>
    /// <inheritdoc cref="IResourceServerClientRegistrationOptions.UseBravorioErrorHandlerConnectivityErrorHandler"/>
    /// </summary>
    public void UseBravorioErrorHandlerConnectivityErrorHandler()
    {
        ConnectivityHandlerType = ConnectivityHandlerTypes.BravorioErrorHandlerBased;
    }

    /// <summary>
    /// <inheritdoc cref="IResourceServerClientRegistrationOptions.UseCustomConnectivityErrorHandler{THandler}"/>
    /// </summary>
    public void UseCustomConnectivityErrorHandler<THandler>()
        where THandler : IResourceServerClientConnectivityHandler
    {
        // The handler type is stored for DI to construct later, so it must be resolvable with
        // constructor injection.
        ConnectivityHandlerType = ConnectivityHandlerTypes.Custom;
        CustomConnectivityHandlerType = typeof(THandler);
    }
}
