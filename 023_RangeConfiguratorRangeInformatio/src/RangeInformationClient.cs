/*
 * Fetches range data from the configurator service over an injected HttpClient, one GET per
 * method, using relative paths resolved against the client's base address. Each method checks the
 * status code first and throws a plain Exception if it is not a success code. It then reads the
 * body as a string and deserializes it with shared case-insensitive options, wrapping any parse
 * error as the inner exception. The two v1 endpoints return a GenericResponse envelope whose
 * Response property is unwrapped, while range information is deserialized directly without an
 * envelope.
 */
using System;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;
using RangeConfigurator.Common.Models;
using RangeConfigurator.Common.Models.Pagination;
using RangeConfigurator.Common.Models.RangeInformationClient;
using RangeConfigurator.Common.Models.Response;
using RangeConfigurator.Common.Models.Service;

namespace RangeConfigurator.RangeInformationClient
{
    public class RangeInformationClient : IRangeInformationClient
    {
        private readonly HttpClient _httpClient;

        /// <summary>
        /// Shared by all three methods so JSON names match model properties regardless of casing;
        /// for example, a camelCase field fills the matching PascalCase property.
        /// </summary>
        private readonly JsonSerializerOptions _jsonSerializerOptions = new JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = true
        };

        public RangeInformationClient(HttpClient httpClient)
        {
            _httpClient = httpClient;
        }
        
        public async Task<RangeInformation> GetRangeInformation()
        {
            var rangeInformationResponse = _httpClient.GetAsync("api/range-information");
            // Reading Result waits for the request to finish, so the status check sees the
            // completed response before the body is read.
            if (!rangeInformationResponse.Result.IsSuccessStatusCode)
            {
                throw new Exception("Failed to get range information");   
            }
            
            try
            {
                // Only content reading and deserialization sit inside the try, so a failed status
                // code surfaces with its own message rather than as a deserialize error.
                var rangeInformation = JsonSerializer.Deserialize<RangeInformation>(await rangeInformationResponse.Result.Content.ReadAsStringAsync(), _jsonSerializerOptions);
                return rangeInformation;
            }
            catch (Exception e)
            {
                throw new Exception("Failed to deserialize range information", e);
            }

        }

        public async Task<ItemListWithTotal<Service>> GetWarningAndErrors()
        {
            var response = await _httpClient.GetAsync("v1/Service/export-warnings");
            if (!response.IsSuccessStatusCode)
            {
                throw new Exception("Failed to get warnings and errors");   
            }

            try
            {
                // The body is parsed as the envelope type, and only its Response payload is
                // returned to the caller.
                var warningsAndErrors = JsonSerializer.Deserialize<GenericResponse<ItemListWithTotal<Service>>>(await response.Content.ReadAsStringAsync(), _jsonSerializerOptions);
                return warningsAndErrors.Response;
            }
            catch (Exception e)
            {
                throw new Exception("Failed to deserialize warnings and errors", e);
            }
        }

        public async Task<LanesDistances> GetLanesAndDistances()
        {
            var response = await _httpClient.GetAsync("v1/Service/export-lanes-distances");
            if (!response.IsSuccessStatusCode)
            {
                throw new Exception("Failed to get lanes and distances");   
            }

            try
            {
                var lanesDistances = JsonSerializer.Deserialize<GenericResponse<LanesDistances>>(await response.Content.ReadAsStringAsync(), _jsonSerializerOptions);
                return lanesDistances.Response;
            }
            catch (Exception e)
            {
                throw new Exception("Failed to deserialize lanes and distances", e);
            }
        }
    }
}
