using ResourceServer.Client.Services;

namespace ResourceServer.Client
{
    /// <summary>
    /// Chooses one connectivity handler: default logging, Bravorio error handler, or a custom type.
    /// </summary>
    public interface IResourceServerClientRegistrationOptions
    {
        void AddNotificationClient();
        void UseDefaultConnectivityErrorHandler();
        void UseBravorioErrorHandlerConnectivityErrorHandler();
        void UseCustomConnectivityErrorHandler<THandler>() where THandler : IResourceServerClientConnectivityHandler;
    }
}
