/*
 * Reads hardware target picture metadata from the resource server in two forms: the full list, and
 * one page described by DevExtreme load options. Unlike the other resource areas, neither method
 * goes through Execute and nothing is cached. The paged version serializes the options with
 * Newtonsoft, then reads the reply with System.Text.Json's JsonDocument, taking totalCount and
 * data separately into a LoadResult.
 */
using Microsoft.Extensions.Options;
using Newtonsoft.Json;
using ResourceServer.Client.Abstractions;
using ResourceServer.Client.ProjectSettings;
using ResourceServer.Client.Services;
using ResourceServer.Common.Exceptions;
using ResourceServer.Common.Models;
using ResourceServer.Common.Models.Resources;
using Framework.Common.DataSource;
using Framework.Common.DataSource.DevExtreme;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;
using ResourceServer.Client.Caching;

namespace ResourceServer.Client
{
    public class HardwareTargetPicturesResourceArea : ResourceAreaBase, IHardwareTargetPicturesResourceArea
    {
        #region Ctor
        private readonly JsonSerializerOptions _serializerOptions;
        public HardwareTargetPicturesResourceArea(IGenericResourceCache genericResourceCache,
            IHttpClientFactory httpClientFactory,
            IOptions<ResourceServerClientSettings> settings,
            IResourceServerClientConnectivityHandler resourceServerClientConnectivityHandler,
            JsonSerializerOptions serializerOptions)
            : base(httpClientFactory, settings, resourceServerClientConnectivityHandler, genericResourceCache)
        {
            _serializerOptions = serializerOptions;
        }
        #endregion

        #region Methods
        public async Task<MultipleItemsResponse<StaticResourceContract>> GetHardwareTargetPictures()
        {
            var endpointAddress = new Uri(@$"{BaseUri}api/integration/hardwaretargetpictures/all");

            // The status code is not checked here, so an error body that is not a JSON array makes
            // Deserialize throw.
            using (var response = await HttpClient.GetAsync(endpointAddress))
                return MultipleItemsResponse<StaticResourceContract>.Build(System.Text.Json.JsonSerializer.Deserialize<IEnumerable<StaticResourceContract>>(await response.Content.ReadAsStringAsync(), _serializerOptions));
        }

        public async Task<IPagingResult<StaticResourceContract>> GetHardwareTargetPictures(DevExtremeLoadOptions options)
        {
            var endpointAddress = $"{BaseUri}api/integration/hardwaretargetpictures";
            // The whole options object becomes a single escaped query value; for example
            // {"take":10} is sent as %7B%22take%22%3A10%7D.
            var optionsString = Uri.EscapeDataString(JsonConvert.SerializeObject(options));
            var url = endpointAddress + $"?options={optionsString}";

            using var response = await HttpClient.GetAsync(url);
            if (!response.IsSuccessStatusCode)
                throw new ResourceNotFoundException($"Error during getting exercise information");

            var responseAsString = await response.Content.ReadAsStringAsync();

            // The document is disposed when the method ends, which is safe because the data is
            // copied out through GetRawText first.
            using var jsonResult = JsonDocument.Parse(responseAsString);

            int totalCount = 0;
            // nameof yields "totalCount", and the property name match is case-sensitive. A missing
            // property leaves the count at 0, and a value that is not an int32 makes GetInt32
            // throw.
            if (jsonResult.RootElement.TryGetProperty(nameof(LoadResult.totalCount), out var totalCountElement))
                totalCount = totalCountElement.GetInt32();

            var data = new List<StaticResourceContract>();
            // A missing data property, or a JSON null, leaves an empty list, so the result never
            // carries null data.
            if (jsonResult.RootElement.TryGetProperty(nameof(LoadResult.data), out var dataElement))
                data = System.Text.Json.JsonSerializer.Deserialize<List<StaticResourceContract>>(dataElement.GetRawText(), _serializerOptions) ?? new List<StaticResourceContract>();

            return new LoadResult<StaticResourceContract>(data, totalCount);
        }
        #endregion
    }
}
