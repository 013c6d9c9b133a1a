/*
 * Reads and creates penalty definitions through the resource server's penalty endpoints, mapping
 * JSON to the PenaltyModel contract with the injected serializer options. First and GetAll run
 * inside Execute: a refused connection is reported and rethrown as
 * ResourceServerConnectionException, and other errors are logged and rethrown. Their OrFallback
 * variants run them through SafelyExecute and return a configured fallback on any exception.
 * Nothing here is cached, so every call goes to the server.
 */
using PenaltyModelContract = Artemis.Common.DataModels.PenaltyModel;
using System.Text;
using System.Text.Json;
using Microsoft.Extensions.Options;
using ResourceServer.Client.Abstractions;
using ResourceServer.Client.Caching;
using ResourceServer.Client.Client.Abstractions;
using ResourceServer.Client.ProjectSettings;
using ResourceServer.Client.Services;
using ResourceServer.Common.Exceptions;
using ResourceServer.Common.Models;

namespace ResourceServer.Client
{
    public class PenaltyDefinitionsResourceArea : ResourceAreaBase, IPenaltyDefinitionsResourceArea, IGenericDefinitionResourceArea<PenaltyModelContract>
        {
            private JsonSerializerOptions _serializerOptions;

            public PenaltyDefinitionsResourceArea(IGenericResourceCache genericResourceCache, IHttpClientFactory httpClientFactory, IOptions<ResourceServerClientSettings> settings, IResourceServerClientConnectivityHandler resourceServerClientConnectivityHandler, JsonSerializerOptions serializerOptions) : base(httpClientFactory, settings, resourceServerClientConnectivityHandler, genericResourceCache)
            {
                _serializerOptions = serializerOptions;
            }

            /// <summary>
            /// Fetches the penalty definition with the given id.
            /// </summary>
            /// <param name="id">the id of the penalty definition</param>
            /// <returns>an operation result containing the definition</returns>
            public async Task<SingleItemResponse<PenaltyModelContract>> First(Guid id)
            {
                // There is no cache check, so each call issues a GET for the id.
                return await Execute(async () =>
                {
                    // The relative path keeps any path segment in ResourceServerUrl, as the other
                    // areas do.
                    using var result = await HttpClient.GetAsync("api/integration/penalties/" + id.ToString());
                    if (!result.IsSuccessStatusCode)
                    {
                        // Any non-success status becomes ResourceNotFoundException naming the id;
                        // FirstOrFallback turns it into the fallback definition.
                        throw new ResourceNotFoundException($"Penalty with id {id} could not be found");
                    }
                    
                    {
                        var contentString = await result.Content.ReadAsStringAsync(); // from api
                        return SingleItemResponse<PenaltyModelContract>.Build(JsonSerializer.Deserialize<PenaltyModelContract>(contentString, _serializerOptions));
                    }
                });
            }
            
            /// <summary>
            /// Fetches the penalty definition with the given id, or a fallback if it cannot be fetched.
            /// </summary>
            /// <param name="id">the id of the penalty definition</param>
            /// <returns>an operation result containing the definition</returns>
            public Task<SingleItemResponse<PenaltyModelContract>> FirstOrFallback(Guid id)
            {
                return SafelyExecute(() => First(id), SingleItemResponse<PenaltyModelContract>.Build(Fallbacks.PenaltyDefinitionFirstFallback));
            }
            
            public async Task<MultipleItemsResponse<PenaltyModelContract>> GetAll()
            {
                return await Execute(async () =>
                {
                    using var result = await HttpClient.GetAsync("api/integration/penalties");
                    if (!result.IsSuccessStatusCode)
                    {
                        // Any non-success status, server errors included, is reported as no
                        // penalties found; GetAllOrFallback then returns the fallback list.
                        throw new ResourceNotFoundException("No Penalties found!");
                    }
                    else
                    {
                        var contentString = await result.Content.ReadAsStringAsync();
                        return MultipleItemsResponse<PenaltyModelContract>.Build(JsonSerializer.Deserialize<List<PenaltyModelContract>>(contentString, _serializerOptions));
                    }
                });
            }
            
            public Task<MultipleItemsResponse<PenaltyModelContract>> GetAllOrFallback()
            {
                // GetAll is passed as a method group, so SafelyExecute starts it and catches
                // whatever it throws.
                return SafelyExecute(GetAll, MultipleItemsResponse<PenaltyModelContract>.Build(Fallbacks.GetPenaltiesFallback));
            }
            
            public Task CreatePenaltyDefinition(string rule, string description, decimal deductionValue)
            {
                return Execute(async () =>
                {
                    // Only rule, description and deduction value are set; the other contract
                    // properties keep whatever a new PenaltyModel holds when they are serialized.
                    var jsonContent = new StringContent(JsonSerializer.Serialize(new PenaltyModelContract()
                    {
                        Rule = rule,
                        Description = description,
                        DeductionValue = deductionValue
                    }, _serializerOptions), Encoding.UTF8, "application/json");
                    using var result = await HttpClient.PostAsync("api/integration/penalties", jsonContent);
                    
                    if (!result.IsSuccessStatusCode)
                    {
                        // This failure uses ResourceServerClientException rather than
                        // ResourceNotFoundException, so Execute logs it as an unhandled error with
                        // a stack trace before rethrowing it.
                        throw new ResourceServerClientException("Error during penalty creation!");
                    }

                    // The body is read and discarded.
                    _ = await result.Content.ReadAsStringAsync();
                    // Returning Task.CompletedTask makes Execute's T a Task, so its Task<Task> can
                    // be returned as a plain Task; awaiting it waits for the request and surfaces
                    // its exceptions.
                    return Task.CompletedTask;
                });
            }
    }
}
