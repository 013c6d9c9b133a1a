/*
 * Gives each resource area a per-call HttpClient pointed at the configured server URL, access to
 * the shared generic cache, and two wrappers that run an API call and report how the connection
 * went. Execute logs failures and rethrows them, converting a refused TCP connection into
 * ResourceServerConnectionException. SafelyExecute catches the same cases and returns a
 * caller-supplied default instead. Both wrappers notify the connectivity handler when a call
 * succeeds and when the connection is refused; other failures leave the handler's state unchanged.
 */
using System;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading.Tasks;
using Microsoft.Extensions.Options;
using ResourceServer.Client.Caching;
using ResourceServer.Client.ProjectSettings;
using ResourceServer.Client.Services;
using ResourceServer.Common.Exceptions;
using Serilog;

namespace ResourceServer.Client
{
    public abstract class ResourceAreaBase
    {
        private readonly IResourceServerClientConnectivityHandler _resourceServerClientConnectivityHandler;
        private readonly IHttpClientFactory _httpClientFactory;
        protected readonly IGenericResourceCache GenericResourceCache;

        protected readonly Uri BaseUri;

        protected HttpClient HttpClient
        {
            get
            {
                var httpClient = _httpClientFactory.CreateClient();
                httpClient.BaseAddress = BaseUri;
                return httpClient;   
            }
        }

        protected ResourceAreaBase(
            IHttpClientFactory httpClientFactory,
            IOptions<ResourceServerClientSettings> settings,
            IResourceServerClientConnectivityHandler resourceServerClientConnectivityHandler,
            IGenericResourceCache genericResourceCache)
        {
            _httpClientFactory = httpClientFactory;
            _resourceServerClientConnectivityHandler = resourceServerClientConnectivityHandler;
            GenericResourceCache = genericResourceCache;
            BaseUri = new Uri(settings.Value.ResourceServerUrl);
        }

        protected async Task<T> Execute<T>(Func<Task<T>> action)
        {
            try
            {
                var result = await action();
                
                // if no exception occurred until now, we can assume the connection works fine
                EnsureConnectionErrorCleared();
                
                return result;
            }
            catch (HttpRequestException ex)
                when ((ex.InnerException as SocketException)?.SocketErrorCode == SocketError.ConnectionRefused)
            {
                Log.Logger.Verbose(ex, "Resource Server connection refused during Resource Server Client method execution");
                
                RaiseConnectionError();
                
                // The handler is notified first; callers then get
                // ResourceServerConnectionException instead of the original HttpRequestException.
                throw new ResourceServerConnectionException();
            }
            catch (HttpRequestException ex)
            {
                Log.Logger.Error(ex, "Unhandled HttpRequestException during Resource Server Client method execution");
                throw; 
            }
            catch (ResourceNotFoundException ex)
            {
                Log.Logger.Information(ex.Message); // this should be handled by the user of this client, but is very expectable so no stacktrace needed
                throw; 
            }
            catch (Exception ex)
            {
                Log.Logger.Error(ex, "Unhandled exception during Resource Server Client method execution");

                throw;
            }
        }

        /// <summary>
        /// Uses the same dispatch as Execute, but every caught case returns defaultValue, and
        /// ResourceNotFoundException is swallowed without logging. When action is itself an Execute
        /// call, a refused connection arrives here as ResourceServerConnectionException and lands
        /// in the general clause.
        /// </summary>
        protected async Task<T> SafelyExecute<T>(Func<Task<T>> action, T defaultValue)
        {
            try
            {
                var result = await action();
                
                // if no exception occurred until now, we can assume the connection works fine
                EnsureConnectionErrorCleared();

                return result;
            }
            catch (HttpRequestException ex)
                when ((ex.InnerException as SocketException)?.SocketErrorCode == SocketError.ConnectionRefused)
            {
                RaiseConnectionError();
                
                Log.Logger.Error(ex, "Unhandled HttpRequestException during Resource Server Client method execution");

                return defaultValue;
            }
            catch (HttpRequestException ex)
            {
                Log.Logger.Error(ex, "Unhandled HttpRequestException during Resource Server Client method execution");

                return defaultValue;
            }
            catch (ResourceNotFoundException)
            {
                return defaultValue;
            }
            catch (Exception ex)
            {
                Log.Logger.Error(ex, "Unhandled exception during Resource Server Client method execution");
                
                return defaultValue;
            }
        }

        protected async Task<bool> ResourceExists(Uri expectedCompleteUri)
        {
            var request = new HttpRequestMessage(HttpMethod.Head, expectedCompleteUri);
            // Sends a HEAD request to an absolute URI, which overrides the client's base address.
            // It returns true only for status 200, so any other success code such as 204 gives
            // false, while network failures throw.
            return (await HttpClient.SendAsync(request)).StatusCode == System.Net.HttpStatusCode.OK;
        }

        protected void EnsureConnectionErrorCleared()
        {
            // has to be called in every successful execution of an Execute / SafelyExecute call, hence the method from the base class
            _resourceServerClientConnectivityHandler.HandleConnectionEstablished();
        }
        
        protected void RaiseConnectionError()
        {
            // Passes null to the handler, so no exception detail reaches it from this call.
            _resourceServerClientConnectivityHandler.HandleConnectionRefused(null);
        }
    }
}
