/*
 * Lists, uploads and deletes packages through the resource server's package integration endpoints.
 * It does not use ResourceAreaBase, so no caching, logging or connectivity reporting happens here.
 * Each method builds an absolute URI by appending a relative path to the text of the configured
 * base URI, sends the request on a newly created HttpClient and turns a non-success status into an
 * exception. Failures inside the try blocks, including the ones these methods throw themselves,
 * reach callers wrapped in a plain Exception that names the operation, with the cause as its inner
 * exception.
 */
using ResourceServer.Client.Client.Abstractions;
using Microsoft.Extensions.Options;
using ResourceServer.Client.ProjectSettings;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Http.Json;
using ResourceServer.Common.Models.Resources;

namespace ResourceServer.Client
{
    public class PackageArea : IPackageArea
    {
        private readonly IHttpClientFactory _httpClientFactory;
        private readonly ResourceServerClientSettings _settings;
        private readonly Uri _baseUri;

        /// <summary>
        /// Each read creates a new client from the factory with the base address set; because the
        /// methods pass absolute URIs, the base address does not change where requests go.
        /// </summary>
        private HttpClient _httpClient
        {
            get
            {
                var httpClient = _httpClientFactory.CreateClient();
                httpClient.BaseAddress = _baseUri;
                return httpClient;
            }
        }

        public PackageArea(IHttpClientFactory httpClientFactory, IOptions<ResourceServerClientSettings> settings)
        {
            _httpClientFactory = httpClientFactory;
            _settings = settings.Value;
            // Construction throws if ResourceServerUrl is not a valid absolute URI string.
            _baseUri = new Uri(_settings.ResourceServerUrl);
        }

        public async Task<PackagesResponse?> GetAllPackages()
        {
            try
            {
                var proxyUrl = new Uri(_baseUri +
                    "api/integration/packageIntegration/all");
                using var result = await _httpClient.GetAsync(proxyUrl);

                if (!result.IsSuccessStatusCode)
                {
                    throw new Exception($"Failed to fetch packages. Status code: {result.StatusCode}");
                }
                
                // Deserializes with the default web JSON settings of System.Net.Http.Json, not
                // with the serializer options injected into the resource areas.
                return await result.Content.ReadFromJsonAsync<PackagesResponse>();
            }
            catch (Exception ex)
            {
                // The status-code exception thrown above is also caught here, so callers always
                // see this message, with the status detail in the inner exception.
                throw new Exception("An error occurred while fetching all packages.", ex);
            }
        }

        public async Task UploadAndApplyPackage(FileInfo fileInfo)
        {
            // A missing file throws FileNotFoundException before the try block, so this one error
            // reaches the caller unwrapped.
            if (!fileInfo.Exists)
            {
                throw new FileNotFoundException("The specified package file does not exist.", fileInfo.FullName);
            }

            try
            {
                var proxyUrl = new Uri(_baseUri +
                    "api/integration/packageIntegration/import");
                using var formContent = new MultipartFormDataContent();
                using var fileStream = fileInfo.OpenRead();
                using var fileContent = new StreamContent(fileStream);
                fileContent.Headers.ContentType = MediaTypeHeaderValue.Parse("application/zip");

                // The zip is streamed from disk as a single multipart part named form that carries
                // the file's own name. The using declarations keep the stream open until the post
                // finishes and dispose everything when the try block ends.
                formContent.Add(fileContent, "form", fileInfo.Name);

                using var result = await _httpClient.PostAsync(proxyUrl, formContent);

                if (!result.IsSuccessStatusCode)
                {
                    throw new Exception($"Failed to upload and apply package. Status code: {result.StatusCode}");
                }
            }
            catch (Exception ex)
            {
                throw new Exception("An error occurred while uploading and applying the package.", ex);
            }
        }
        
        public async Task UploadAndApplyPackageAndActivateIncludedExercises(FileInfo fileInfo)
        {
            if (!fileInfo.Exists)
            {
                throw new FileNotFoundException("The specified package file does not exist.", fileInfo.FullName);
            }

            try
            {
                var proxyUrl = new Uri(_baseUri +
                                       "api/integration/packageIntegration/importandactivate");
                using var formContent = new MultipartFormDataContent();
                using var fileStream = fileInfo.OpenRead();
                using var fileContent = new StreamContent(fileStream);
                fileContent.Headers.ContentType = MediaTypeHeaderValue.Parse("application/zip");

                formContent.Add(fileContent, "form", fileInfo.Name);

                using var result = await _httpClient.PostAsync(proxyUrl, formContent);

                if (!result.IsSuccessStatusCode)
                {
                    throw new Exception($"Failed to upload and apply package. Status code: {result.StatusCode}");
                }
                
                // After a success status the body is still checked. A response that reports
                // failure throws with its error message, which the catch below wraps again, so
                // callers find that message in the inner exception.
                var res = await result.Content.ReadFromJsonAsync<ApplyPackageResponse>();

                if (!res!.IsSuccess)
                {
                    throw new Exception("Failed to apply package: " + res!.GetErrorMessage());
                }
            }
            catch (Exception ex)
            {
                throw new Exception("An error occurred while uploading and applying the package.", ex);
            }
        }

        public async Task DeletePackage(Guid guid)
        {
            try
            {
                // The guid is the last path segment, in its default hyphenated text form.
                var proxyUrl = new Uri(_baseUri +
                    $"api/integration/packageIntegration/{guid}");

                using var result = await _httpClient.DeleteAsync(proxyUrl);

                if (!result.IsSuccessStatusCode)
                {
                    throw new Exception($"Failed to delete package. Status code: {result.StatusCode}");
                }
            }
            catch (Exception ex)
            {
                throw new Exception("An error occurred while deleting the package.", ex);
            }
        }
    }
}
