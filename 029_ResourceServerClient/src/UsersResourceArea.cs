/*
 * Wraps the resource server's user, user-filter, class, group, organization and nation endpoints
 * behind typed async methods. Each method serializes its input with the shared JSON options, sends
 * it through the HttpClient inherited from ResourceAreaBase, and decodes the response body into a
 * contract type. Some calls run inside the base class's Execute. The OrFallback variants either
 * hand a prebuilt fallback response to SafelyExecute or, in AllOrFallback, catch errors
 * themselves, so callers get a minimal result instead of an exception. First resolves a single
 * user through the inherited generic resource cache before sending any request, and stores what it
 * fetches there. Error handling differs per method: many reads throw ResourceNotFoundException on
 * a non-success status, while updates throw ResourceServerClientException carrying the status code
 * and reason phrase.
 */
using System.Net.Http.Json;
using System.Text.Json;
using Artemis.Common.DataModels;
using Framework.Common;
using Microsoft.AspNetCore.WebUtilities;
using Microsoft.Extensions.Options;
using RangeOperations.Common.Models;
using ResourceServer.Client.Abstractions;
using ResourceServer.Client.Caching;
using ResourceServer.Client.Models;
using ResourceServer.Client.ProjectSettings;
using ResourceServer.Client.Services;
using ResourceServer.Common.Exceptions;
using ResourceServer.Common.Models;
using ResourceServer.Common.Models.Resources.Classes;
using ResourceServer.Common.Models.Resources.Organizations;
using ResourceServer.Common.Models.Resources.UserFilters;
using ResourceServer.Common.Models.Resources.UserGroups;
using Serilog;

namespace ResourceServer.Client;

public class UsersResourceArea: ResourceAreaBase, IUsersResourceArea
{
    /// <summary>
    /// Used by every serialize and deserialize call in this class, so request bodies and replies
    /// all follow one set of JSON naming and conversion rules.
    /// </summary>
    private readonly JsonSerializerOptions _serializerOptions;
    
    /// <summary>
    /// The HTTP factory, settings, connectivity handler and cache go to the base class, which
    /// provides the HttpClient and GenericResourceCache used below. Only the JSON options are kept
    /// here.
    /// </summary>
    public UsersResourceArea(
        IGenericResourceCache genericResourceCache,
        IHttpClientFactory httpClientFactory, IOptions<ResourceServerClientSettings> settings,
        IResourceServerClientConnectivityHandler resourceServerClientConnectivityHandler, 
        JsonSerializerOptions serializerOptions)
        : base(httpClientFactory, settings, resourceServerClientConnectivityHandler, genericResourceCache)
    {
        _serializerOptions = serializerOptions;
    }

    /// <summary>
    /// Runs inside the base class's Execute. A non-success status is thrown from the delegate as
    /// ResourceNotFoundException. Otherwise the Users list of the decoded UsersLookupResponse is
    /// wrapped in a MultipleItemsResponse.
    /// </summary>
    public Task<MultipleItemsResponse<UserDataModel>> All(bool getSystemUsers = false)
    {
        return Execute(async () =>
        {
            // A C# bool interpolates as True or False, so the default call requests
            // getSystemUsers=False.
            using var result = await HttpClient.GetAsync($"api/integration/users/all?getSystemUsers={getSystemUsers}");

            if (!result.IsSuccessStatusCode)
            {
                throw new ResourceNotFoundException("Could not get Users data");
            }

            var usersLookupResponse = JsonSerializer.Deserialize<UsersLookupResponse>(await result.Content.ReadAsStringAsync(),
                _serializerOptions);

            return MultipleItemsResponse<UserDataModel>.Build(usersLookupResponse.Users);
        });
    }
    
    /// <summary>
    /// Posts the session users as a JSON array body and wraps the decoded list of UserContract in a
    /// MultipleItemsResponse. This call does not go through Execute.
    /// </summary>
    public async Task<MultipleItemsResponse<UserContract>> SearchUsersByIdentification(List<SessionUserModel> usersToSearch)
    {
        var content = new StringContent(JsonSerializer.Serialize(usersToSearch, _serializerOptions), System.Text.Encoding.UTF8, "application/json");
        using var result = await HttpClient.PostAsync("api/integration/users/search-by-identification/", content);

        var response =
            MultipleItemsResponse<UserContract>.Build(JsonSerializer.Deserialize<List<UserContract>>(await result.Content.ReadAsStringAsync(), _serializerOptions));

        return response;
    }
    
    /// <summary>
    /// Reads every user filter from the integration route. Here the body is a bare list, unlike
    /// GetUserFilters further down, which expects a Result wrapper. A non-success status throws
    /// ResourceNotFoundException.
    /// </summary>
    public async Task<List<UserFilterContract>> GetAllUserFilters()
    {
        using var result = await HttpClient.GetAsync("api/integration/user-filters/all");

        if (!result.IsSuccessStatusCode)
        {
            throw new ResourceNotFoundException("Could not get User filters");
        }

        return JsonSerializer.Deserialize<List<UserFilterContract>>(await result.Content.ReadAsStringAsync(),
            _serializerOptions);
    }

    /// <summary>
    /// Sends the assignment-list request as a JSON POST and returns the decoded response object
    /// directly, without wrapping it in Execute.
    /// </summary>
    public async Task<IntelligentAssignmentListUsersResponse> GetUsersUnderFilters(IntelligentAssignmentListUserRequest request)
    {
        var content = new StringContent(JsonSerializer.Serialize(request, _serializerOptions), System.Text.Encoding.UTF8, "application/json");
        using var result = await HttpClient.PostAsync("api/integration/get-users-under-filter/", content);

        return JsonSerializer.Deserialize<IntelligentAssignmentListUsersResponse>(await result.Content.ReadAsStringAsync(),
            _serializerOptions);
    }

    /// <summary>
    /// Same request shape as GetUsersUnderFilters, but it targets the ranking-group route and uses
    /// its own request and response contracts.
    /// </summary>
    public async Task<GetUsersDataUnderUserFiltersResponse> GetUsersUnderRankingGroups(GetUsersDataUnderUserFiltersRequest request)
    {
        var content = new StringContent(JsonSerializer.Serialize(request, _serializerOptions), System.Text.Encoding.UTF8, "application/json");
        using var result = await HttpClient.PostAsync("api/integration/get-users-data-under-ranking-group/", content);
        
        return JsonSerializer.Deserialize<GetUsersDataUnderUserFiltersResponse>(await result.Content.ReadAsStringAsync(),
                _serializerOptions);
    }

    /// <summary>
    /// A non-success status throws. A successful reply is decoded straight into
    /// GendersLookupResponse.
    /// </summary>
    public async Task<GendersLookupResponse> GetGenders()
    {
        using var result =
            await HttpClient.GetAsync("api/integration/users/genders/");

        if (!result.IsSuccessStatusCode)
        {
            throw new ResourceNotFoundException("Could not get Users genders");
        }

        var response = JsonSerializer.Deserialize<GendersLookupResponse>(await result.Content.ReadAsStringAsync(),
            _serializerOptions);

        return response;
    }

    /// <summary>
    /// Handles exceptions itself instead of going through SafelyExecute, so it can also update the
    /// connection state. A successful call clears the connection error, and a refused connection
    /// raises it.
    /// </summary>
    public async Task<MultipleItemsResponse<UserDataModel>> AllOrFallback(bool getSystemUsers)
    {
        try
        {
            var all = await All(getSystemUsers);

            // Reached only when All returned without throwing, so any connection error raised
            // earlier is cleared after each successful call.
            EnsureConnectionErrorCleared();

            return all;
        }
        catch (HttpRequestException httpException)
        {
            // Only a refused TCP connection, reported as a SocketException inside the
            // HttpRequestException, raises the connection error. Other socket error codes and
            // non-socket causes are only logged before the fallback is returned.
            if (httpException.InnerException is System.Net.Sockets.SocketException
                {
                    SocketErrorCode: System.Net.Sockets.SocketError.ConnectionRefused
                })
            {
                RaiseConnectionError();
            }

            Log.Logger.Error(httpException,
                "Unhandled HttpRequestException during Resource Server Client method execution");

            // This HttpRequestException clause has to stay before the general Exception clause,
            // because C# rejects a catch clause that an earlier, broader one already covers.
            return MultipleItemsResponse<UserDataModel>.Build(Fallbacks.AllUsersFallback);
        }
        catch (Exception e)
        {
            // If we have a problem, we will log it, return a 'minimal' list of users and let the system continue to work
            Log.Logger.Error(e, "Unhandled exception during Resource Server Client method execution");
            return MultipleItemsResponse<UserDataModel>.Build(Fallbacks.AllUsersFallback);
        }
    }

    /// <summary>
    /// Builds a new SearchParameters from only Take, Skip, Filter and Sort, so any other property
    /// set on the caller's object is not sent. The body is POSTed to the same users/all path that
    /// All reads with GET.
    /// </summary>
    public Task<MultipleItemsResponse<UserDataModel>> Search(SearchParameters filterParameters)
    {
        return Execute(async () =>
        {
            var content = new StringContent(JsonSerializer.Serialize(new SearchParameters
            {
                Take = filterParameters.Take,
                Skip = filterParameters.Skip,
                Filter = filterParameters.Filter,
                Sort = filterParameters.Sort
            }, _serializerOptions), System.Text.Encoding.UTF8, "application/json");
            using var result = await HttpClient.PostAsync("api/integration/users/all", content);

            var usersLookupResponse = JsonSerializer.Deserialize<UsersLookupResponse>(await result.Content.ReadAsStringAsync(),
                _serializerOptions);

            return MultipleItemsResponse<UserDataModel>.Build(usersLookupResponse.Users);
        });
    }

    /// <summary>
    /// The fallback response is built on every call, before Search runs, and is passed to
    /// SafelyExecute together with the search delegate.
    /// </summary>
    public Task<MultipleItemsResponse<UserDataModel>> SearchOrFallback(SearchParameters filterParameters)
    {
        return SafelyExecute(() => Search(filterParameters),
            MultipleItemsResponse<UserDataModel>.Build(Fallbacks.SearchFallback)
            );
    }

    /// <summary>
    /// Only UserId is taken from the filter parameters and appended as the last path segment. For
    /// example, a UserId of u1 requests api/integration/users/lookup/u1.
    /// </summary>
    public Task<MultipleItemsResponse<UserDataModel>> Filter(UsersFilterParameters filterParameters)
    {
        return Execute(async () =>
        {
            using var getAssociatedUsersResult = await HttpClient.GetAsync($"api/integration/users/lookup/" + filterParameters.UserId);

            if (!getAssociatedUsersResult.IsSuccessStatusCode)
            {
                throw new ResourceNotFoundException("Could not get Users data");
            }

            // The null-forgiving operator only silences the compiler warning. A JSON null body
            // still yields null here, and that null is what gets wrapped.
            var usersResult = JsonSerializer.Deserialize<List<UserDataModel>>(
                await getAssociatedUsersResult.Content.ReadAsStringAsync(),
                _serializerOptions)!;

            return MultipleItemsResponse<UserDataModel>.Build(usersResult);
        });
    }

    public Task<MultipleItemsResponse<UserDataModel>> FilterOrFallback(UsersFilterParameters filterParameters)
    {
        return SafelyExecute(() => Filter(filterParameters), MultipleItemsResponse<UserDataModel>.Build(Fallbacks.FilterUsersFallback));
    }

    /// <summary>
    /// Chooses the lookup by which identifier is set. A non-empty UserDbId goes to GetUserByDbId,
    /// and otherwise UserId together with OrganizationId is used. For example, a request with both
    /// UserDbId and UserId set looks up by UserDbId alone. Both paths check the cache first, and a
    /// null user is wrapped as it is.
    /// </summary>
    public Task<SingleItemResponse<UserDataModel>> First(UserSearchParameters searchParameters)
    {
        return Execute(async () =>
        {
            UserDataModel? userData;
            
            if (searchParameters.UserDbId != Guid.Empty)
            {
                userData = await GetUserByDbId(searchParameters.UserDbId);
            }
            else
            {
                userData = await GetUserByIdWithOptionalOrganization(searchParameters.UserId, searchParameters.OrganizationId);
            }

            return SingleItemResponse<UserDataModel>.Build(userData);
        });
    }

    /// <summary>
    /// Returns FirstUserFallback wrapped in a SingleItemResponse when SafelyExecute does not return
    /// First's result.
    /// </summary>
    public Task<SingleItemResponse<UserDataModel>> FirstOrFallback(UserSearchParameters searchParameters)
    {
        return SafelyExecute(() => First(searchParameters),
            SingleItemResponse<UserDataModel>.Build(Fallbacks.FirstUserFallback)
            );
    }
    
    /// <summary>
    /// The lane number becomes the last path segment, so lane 3 requests
    /// api/integration/users/lane-user/3. Unlike First, nothing is cached here and the call is not
    /// wrapped in Execute.
    /// </summary>
    public async Task<SingleItemResponse<UserDataModel>> LaneUser(int lane)
    {
        var url = $"api/integration/users/lane-user/{lane}";

        using var result = await HttpClient.GetAsync(url);
            
        if (!result.IsSuccessStatusCode)
        {
            throw new ResourceNotFoundException("Could not get Lane User data");
        }
            
        return SingleItemResponse<UserDataModel>.Build(JsonSerializer.Deserialize<UserDataModel>(await result.Content.ReadAsStringAsync(), _serializerOptions));
    }
    
    /// <summary>
    /// Reuses FirstUserFallback, so a failed lane lookup yields the same minimal user as a failed
    /// First.
    /// </summary>
    public async Task<SingleItemResponse<UserDataModel>> LaneUserOrFallback(int lane)
    {
        return await SafelyExecute(() => LaneUser(lane), SingleItemResponse<UserDataModel>.Build(Fallbacks.FirstUserFallback)
        );
    }

    /// <summary>
    /// Returns whatever the JSON decodes to, which is null for a JSON null body. A non-success
    /// status throws, with the requested cloud user id in the message.
    /// </summary>
    public async Task<List<MemberDataModel>?> GetCloudUserOrganizations(Guid shootingSportsCloudUserId)
    {
        return await Execute(async () => {
            var url = $"api/integration/users/cloudUser/{shootingSportsCloudUserId}/organizations";
            using var result = await HttpClient.GetAsync(url);
            
            if (!result.IsSuccessStatusCode)
            {
                throw new ResourceNotFoundException($"Could not retrieve Cloud User data with id: {shootingSportsCloudUserId}");
            }

            return JsonSerializer.Deserialize<List<MemberDataModel>>(await result.Content.ReadAsStringAsync(), _serializerOptions);
        });
    }

    /// <summary>
    /// Sends the synchronization contract through Execute and wraps the user decoded from the
    /// server's reply in a SingleItemResponse.
    /// </summary>
    public Task<SingleItemResponse<UserDataModel>> SynchronizeCloudUser(Common.Models.Resources.Users.SynchronizeCloudUserContract contract)
    {
        return Execute(async () =>
        {
            var content = new StringContent(JsonSerializer.Serialize(contract, _serializerOptions), System.Text.Encoding.UTF8, "application/json");
            
            using var result = await HttpClient.PostAsync("api/integration/users/cloudUser", content);
            
            return SingleItemResponse<UserDataModel>.Build(JsonSerializer.Deserialize<UserDataModel>(await result.Content.ReadAsStringAsync(), _serializerOptions));
        });
    }
    
    /// <summary>
    /// The delegate returns Nothing.None on success because Execute is given a delegate that
    /// produces a value. This method awaits it and discards that value.
    /// </summary>
    public async Task AttachCloudUserIdentity(Common.Models.Resources.Users.AttachCloudUserIdentityContract contract)
    {
        await Execute(async () =>
        {
            var content = new StringContent(JsonSerializer.Serialize(contract, _serializerOptions), System.Text.Encoding.UTF8, "application/json");
            
            using var response = await HttpClient.PostAsync("api/integration/users/attach/cloud-user-identity", content);
            
            // The body is read before the status check so that a failing call can put the server's
            // message into the exception next to the status code and reason phrase.
            var stringResult = await response.Content.ReadAsStringAsync();

            if (response.IsSuccessStatusCode)
            {
                return Nothing.None;
            }
            
            throw new ResourceServerClientException($"AttachCloudUserIdentity was not successful. Status code: {response.StatusCode} => {response.ReasonPhrase}. Message: {stringResult}");
        });
    }
    
    /// <summary>
    /// Reads the class lookup from the user-editing route, throws ResourceNotFoundException on any
    /// non-success status, and otherwise returns the decoded ClassesLookupModel.
    /// </summary>
    public async Task<ClassesLookupModel> GetClassesLookup()
    {
        using var result =
            await HttpClient.GetAsync("api/UserEditingIntegration/class/lookup/");

        if (!result.IsSuccessStatusCode)
        {
            throw new ResourceNotFoundException("Could not get Users data");
        }

        var response = JsonSerializer.Deserialize<ClassesLookupModel>(await result.Content.ReadAsStringAsync(),
            _serializerOptions);

        return response;
    }

    /// <summary>
    /// On this route the list is wrapped in a Result, and that Result is returned as decoded, so
    /// unwrapping it is left to the caller.
    /// </summary>
    public async Task<Result<List<UserFilterContract>>> GetUserFilters()
    {
        using var result =
            await HttpClient.GetAsync("api/UserFilters/all");

        if (!result.IsSuccessStatusCode)
        {
            throw new ResourceNotFoundException("Could not get Users data");
        }

        var response = JsonSerializer.Deserialize<Result<List<UserFilterContract>>>(
            await result.Content.ReadAsStringAsync(),
            _serializerOptions);

        return response;
    }

    /// <summary>
    /// One POST route both creates and updates a filter. A non-success status throws with the
    /// status code and reason phrase, but the response body is not read.
    /// </summary>
    public async Task CreateOrUpdateUserFilter(UserFilterContract request)
    {
        var content = new StringContent(JsonSerializer.Serialize(request, _serializerOptions), System.Text.Encoding.UTF8, "application/json");
        using var result =
            await HttpClient.PostAsync("api/userfilters", content);

        if (!result.IsSuccessStatusCode)
        {
            throw new ResourceServerClientException($"CreateOrUpdateUserFilter was not successful. Status code: {result.StatusCode} => {result.ReasonPhrase}");
        }
    }
    
    /// <summary>
    /// Every non-success status is reported as ResourceNotFoundException, not only a 404.
    /// </summary>
    public async Task DeleteUserFilter(Guid id)
    {
        using var result =
            await HttpClient.DeleteAsync("api/userfilters/" + id);

        if (!result.IsSuccessStatusCode)
        {
            throw new ResourceNotFoundException("Could not Delete User filter");
        }
    }
    
    /// <summary>
    /// Lists the classes from the same class route that the create, update and delete calls below
    /// use, minus the lookup suffix.
    /// </summary>
    public async Task<GetAllClassesResponse> GetUserClasses()
    {
        using var result =
            await HttpClient.GetAsync("api/UserEditingIntegration/class/");

        if (!result.IsSuccessStatusCode)
        {
            throw new ResourceNotFoundException("Could not get Users data");
        }

        var response = JsonSerializer.Deserialize<GetAllClassesResponse>(await result.Content.ReadAsStringAsync(),
            _serializerOptions);

        return response;
    }

    /// <summary>
    /// Classes, user groups and organizations each share one route for writes, told apart by verb:
    /// PUT updates, POST creates, and DELETE takes the id as the last path segment.
    /// </summary>
    public async Task UpdateUserClass(ClassContract request)
    {
        var content = new StringContent(JsonSerializer.Serialize(request, _serializerOptions), System.Text.Encoding.UTF8, "application/json");
        using var result =
            await HttpClient.PutAsync("api/UserEditingIntegration/class", content);

        if (!result.IsSuccessStatusCode)
        {
            throw new ResourceServerClientException($"UpdateUserClass was not successful. Status code: {result.StatusCode} => {result.ReasonPhrase}");
        }
    }
    
    /// <summary>
    /// The reply is decoded as a Guid, the new class's id. System.Text.Json reads a Guid only from
    /// a JSON string in a recognised Guid format, so any other body makes Deserialize throw a
    /// JsonException.
    /// </summary>
    public async Task<Guid> CreateUserClass(CreateClassContract request)
    {
        var content = new StringContent(JsonSerializer.Serialize(request, _serializerOptions), System.Text.Encoding.UTF8, "application/json");
        using var result =
            await HttpClient.PostAsync("api/UserEditingIntegration/class", content);

        var response = JsonSerializer.Deserialize<Guid>(await result.Content.ReadAsStringAsync(),
            _serializerOptions);

        return response;
    }
    
    /// <summary>
    /// Delete methods check the status and throw, as the Update methods do.
    /// </summary>
    public async Task DeleteUserClass(Guid id)
    {
        // The block form of using disposes the response when the block ends, which has the same
        // effect as the using declarations elsewhere in this class.
        using (var result = await HttpClient.DeleteAsync("api/UserEditingIntegration/class/" + id))
        {
            if (!result.IsSuccessStatusCode)
            {
                throw new ResourceNotFoundException("Could not Delete Users data");
            }
        }
    }

    /// <summary>
    /// The group lookup and the full group list come from separate routes and decode into different
    /// models, UserGroupsLookupModel and GetAllUserGroupsResponse.
    /// </summary>
    public async Task<UserGroupsLookupModel> GetUserGroupsLookup()
    {
        using var result =
            await HttpClient.GetAsync("api/UserEditingIntegration/user-groups/lookup/");

        if (!result.IsSuccessStatusCode)
        {
            throw new ResourceNotFoundException("Could not get Users data");
        }

        var response = JsonSerializer.Deserialize<UserGroupsLookupModel>(await result.Content.ReadAsStringAsync(),
            _serializerOptions);

        return response;
    }
    
    public async Task<GetAllUserGroupsResponse> GetGroups()
    {
        using var result =
            await HttpClient.GetAsync("api/UserEditingIntegration/user-groups");

        if (!result.IsSuccessStatusCode)
        {
            throw new ResourceNotFoundException("Could not get Users data");
        }

        var response = JsonSerializer.Deserialize<GetAllUserGroupsResponse>(await result.Content.ReadAsStringAsync(),
            _serializerOptions);

        return response;
    }

    /// <summary>
    /// Throws ResourceServerClientException with the status code and reason phrase when the PUT is
    /// not successful.
    /// </summary>
    public async Task UpdateUserGroup(UserGroupContract request)
    {
        var content = new StringContent(JsonSerializer.Serialize(request, _serializerOptions), System.Text.Encoding.UTF8, "application/json");
        using var result =
            await HttpClient.PutAsync("api/UserEditingIntegration/user-groups", content);

        if (!result.IsSuccessStatusCode)
        {
            throw new ResourceServerClientException($"UpdateUserGroup was not successful. Status code: {result.StatusCode} => {result.ReasonPhrase}");
        }
    }
    
    /// <summary>
    /// Decodes the new group's id the same way CreateUserClass does, so a body that is not a JSON
    /// Guid string throws a JsonException.
    /// </summary>
    public async Task<Guid> CreateUserGroup(CreateUserGroupContract request)
    {
        var content = new StringContent(JsonSerializer.Serialize(request, _serializerOptions), System.Text.Encoding.UTF8, "application/json");
        using var result =
            await HttpClient.PostAsync("api/UserEditingIntegration/user-groups", content);

        var response = JsonSerializer.Deserialize<Guid>(await result.Content.ReadAsStringAsync(),
            _serializerOptions);

        return response;
    }
    
    public async Task DeleteUserGroup(Guid id)
    {
        using (var result = await HttpClient.DeleteAsync("api/UserEditingIntegration/user-groups/" + id))
        {
            if (!result.IsSuccessStatusCode)
            {
                throw new ResourceNotFoundException("Could not Delete Users data");
            }
        }
    }
    
    /// <summary>
    /// The organization lookup and the full list follow the same pattern as the group reads:
    /// separate routes, a throw on non-success, and then decoding.
    /// </summary>
    public async Task<OrganizationsLookupModel> GetOrganizationsLookup()
    {
        using var result =
            await HttpClient.GetAsync("api/UserEditingIntegration/organizations/lookup/");

        if (!result.IsSuccessStatusCode)
        {
            throw new ResourceNotFoundException("Could not get Users data");
        }

        var response = JsonSerializer.Deserialize<OrganizationsLookupModel>(await result.Content.ReadAsStringAsync(),
            _serializerOptions);

        return response;
    }
    
    public async Task<GetAllOrganizationsResponse> GetOrganizations()
    {
        using var result =
            await HttpClient.GetAsync("api/UserEditingIntegration/organizations");

        if (!result.IsSuccessStatusCode)
        {
            throw new ResourceNotFoundException("Could not get Users data");
        }

        var response = JsonSerializer.Deserialize<GetAllOrganizationsResponse>(await result.Content.ReadAsStringAsync(),
            _serializerOptions);

        return response;
    }

    public async Task UpdateOrganization(OrganizationContract request)
    {
        var content = new StringContent(JsonSerializer.Serialize(request, _serializerOptions), System.Text.Encoding.UTF8, "application/json");
        using var result =
            await HttpClient.PutAsync("api/UserEditingIntegration/organizations", content);

        if (!result.IsSuccessStatusCode)
        {
            throw new ResourceServerClientException($"UpdateOrganization was not successful. Status code: {result.StatusCode} => {result.ReasonPhrase}");
        }
    }
    
    /// <summary>
    /// Returns the new organization's id, which is decoded from the reply as a JSON Guid string.
    /// </summary>
    public async Task<Guid> CreateOrganization(CreateOrganizationContract request)
    {
        var content = new StringContent(JsonSerializer.Serialize(request, _serializerOptions), System.Text.Encoding.UTF8, "application/json");
        using var result =
            await HttpClient.PostAsync("api/UserEditingIntegration/organizations", content);

        var response = JsonSerializer.Deserialize<Guid>(await result.Content.ReadAsStringAsync(),
            _serializerOptions);

        return response;
    }
    
    public async Task DeleteOrganization(Guid id)
    {
        using (var result = await HttpClient.DeleteAsync("api/UserEditingIntegration/organizations/" + id))
        {
            if (!result.IsSuccessStatusCode)
            {
                throw new ResourceNotFoundException("Could not Delete Users data");
            }
        }
    }
    
    /// <summary>
    /// Nations come from two places. This lookup uses the user-editing route, while
    /// GetAllNationsData below uses the integration route and a different contract.
    /// </summary>
    public async Task<NationsLookupModels> GetNationsLookup()
    {
        using var result =
            await HttpClient.GetAsync("api/UserEditingIntegration/nations/lookup");

        if (!result.IsSuccessStatusCode)
        {
            throw new ResourceNotFoundException("Could not get Users data");
        }

        var response = JsonSerializer.Deserialize<NationsLookupModels>(await result.Content.ReadAsStringAsync(),
            _serializerOptions);

        return response;
    }

    public async Task<GetAllNationsContract> GetAllNationsData()
    {
        using var result =
            await HttpClient.GetAsync("api/integration/nations/all");

        if (!result.IsSuccessStatusCode)
        {
            throw new ResourceNotFoundException("Could not get Users data");
        }

        var response = JsonSerializer.Deserialize<GetAllNationsContract>(await result.Content.ReadAsStringAsync(),
            _serializerOptions);

        return response;
    }

    public async Task<GetAllUsersResponse> GetUsers(int take, int skip, string filter, string sort)
    {
        // QueryHelpers.AddQueryString URL-encodes each value and joins the pairs after a question
        // mark. For example, take 20, skip 40, filter "a b" and sort "name" give
        // api/UserEditingIntegration/users?take=20&skip=40&filter=a%20b&sort=name.
        var queryParam = new Dictionary<string, string>
        {
            ["take"] = take.ToString(),
            ["skip"] = skip.ToString(),
            ["filter"] = filter,
            ["sort"] = sort
        };
        
        using var result =
            await HttpClient.GetAsync(QueryHelpers.AddQueryString("api/UserEditingIntegration/users", queryParam));

        if (!result.IsSuccessStatusCode)
        {
            throw new ResourceNotFoundException("Could not get Users data");
        }

        var response = JsonSerializer.Deserialize<GetAllUsersResponse>(await result.Content.ReadAsStringAsync(),
            _serializerOptions);

        return response;
    }

    /// <summary>
    /// UpdateUser (PUT) and CreateUser (POST) target the same users route and both decode the reply
    /// as CreateUpdateUserContract.
    /// </summary>
    public async Task<CreateUpdateUserContract> UpdateUser(UserContract request)
    {
        var content = new StringContent(JsonSerializer.Serialize(request, _serializerOptions), System.Text.Encoding.UTF8, "application/json");
        using var result =
            await HttpClient.PutAsync("api/UserEditingIntegration/users", content);
        
        var response = JsonSerializer.Deserialize<CreateUpdateUserContract>(await result.Content.ReadAsStringAsync(),
            _serializerOptions);
        
        return response;
    }

    public async Task<CreateUpdateUserContract> CreateUser(CreateUserContract request)
    {
        var content = new StringContent(JsonSerializer.Serialize(request, _serializerOptions), System.Text.Encoding.UTF8, "application/json");
        
        using var result =
            await HttpClient.PostAsync("api/UserEditingIntegration/users", content);
        
        var response = JsonSerializer.Deserialize<CreateUpdateUserContract>(await result.Content.ReadAsStringAsync(),
            _serializerOptions);

        return response;
    }
    
    /// <summary>
    /// The user id becomes the last path segment of the DELETE, and any non-success status throws
    /// ResourceNotFoundException.
    /// </summary>
    public async Task DeleteUser(Guid id)
    {
        using (var result = await HttpClient.DeleteAsync("api/UserEditingIntegration/users/" + id))
        {
            if (!result.IsSuccessStatusCode)
            {
                throw new ResourceNotFoundException("Could not Delete Users data");
            }
        }
    }

    /// <summary>
    /// The organization is chosen only by the OrganizationId path segment of a GET request, and the
    /// reply is decoded as GetOrganizationUsersResponse.
    /// </summary>
    public async Task<GetOrganizationUsersResponse> GetOrganizationUsers(GetOrganizationUsersContract request)
    {
        var content = new StringContent(JsonSerializer.Serialize(request, _serializerOptions), System.Text.Encoding.UTF8, "application/json");
        
        using var result = 
            await HttpClient.GetAsync($"api/UserEditingIntegration/organization/users/{request.OrganizationId}");
        
        var response = JsonSerializer.Deserialize<GetOrganizationUsersResponse>(await result.Content.ReadAsStringAsync(),
            _serializerOptions);

        return response;
    }
    
    /// <summary>
    /// Create POSTs and update PUTs the same organization/users route, and each decodes its own
    /// response type.
    /// </summary>
    public async Task<CreateOrganizationUsersResponse> CreateOrganizationUsers(CreateOrganizationUsersContract request)
    {
        var content = new StringContent(JsonSerializer.Serialize(request, _serializerOptions), System.Text.Encoding.UTF8, "application/json");
        using var result =
            await HttpClient.PostAsync("api/UserEditingIntegration/organization/users", content);

        var response = JsonSerializer.Deserialize<CreateOrganizationUsersResponse>(await result.Content.ReadAsStringAsync(),
            _serializerOptions);

        return response;
    }

    public async Task<UpdateOrganizationUsersResponse> UpdateOrganizationUsers(UpdateOrganizationUsersContract request)
    {
        var content = new StringContent(JsonSerializer.Serialize(request, _serializerOptions), System.Text.Encoding.UTF8, "application/json");
        
        using var result =
            await HttpClient.PutAsync("api/UserEditingIntegration/organization/users", content);

        var response = JsonSerializer.Deserialize<UpdateOrganizationUsersResponse>(
            await result.Content.ReadAsStringAsync(),
            _serializerOptions);

        return response;
    }
    
    /// <summary>
    /// Posts the preparation request to the assignment-list import route and returns the decoded
    /// preparation data.
    /// </summary>
    public async Task<AssignmentListPrepareDataResponse> PrepareAssignmentListImportData(AssignmentListPrepareDataRequest request)
    {
        var content = new StringContent(JsonSerializer.Serialize(request, _serializerOptions), System.Text.Encoding.UTF8, "application/json");
        using var result =
            await HttpClient.PostAsync("api/integration/assignment-list/import-data", content);

        var response = JsonSerializer.Deserialize<AssignmentListPrepareDataResponse>(await result.Content.ReadAsStringAsync(),
            _serializerOptions);

        return response;
    }
    
    /// <summary>
    /// Looks up the cache keyed by the database Guid first. On a hit, no HTTP request is made and
    /// the cached model is returned.
    /// </summary>
    private async Task<UserDataModel?> GetUserByDbId(Guid userDbId)
    {
        var cachedUserDataModel = GenericResourceCache
            .GetFromCacheOrDefault<UserDatabaseModel, UsersResourceArea>(userDbId);
        
        if (cachedUserDataModel is not null)
        {
            return cachedUserDataModel;
        }
        
        var requestUrl = $"api/integration/users/id/{userDbId}";
        using var result = await HttpClient.GetAsync(requestUrl);

        // A non-success status throws before anything is cached, so a failed lookup leaves the
        // cache unchanged.
        if (!result.IsSuccessStatusCode)
        {
            throw new ResourceNotFoundException("Could not get User data");
        }

        var userDatabaseModel = JsonSerializer.Deserialize<UserDatabaseModel>(
            await result.Content.ReadAsStringAsync(),
            _serializerOptions);

        // A JSON null body yields null, which is returned without being cached, so the next call
        // for the same id goes to the server again.
        if (userDatabaseModel is null)
        {
            return null;
        }

        // The model is stored under the same userDbId that the lookup above reads, and null is
        // passed as the extra key.
        GenericResourceCache.AddOrUpdateResource<UserDatabaseModel, UsersResourceArea>(userDbId, userDatabaseModel, null);

        return userDatabaseModel;
    }
    
    /// <summary>
    /// The organizationId query parameter is always appended, including when memberTenantId is
    /// Guid.Empty.
    /// </summary>
    private async Task<UserDataModel?> GetUserByIdWithOptionalOrganization(string userId, Guid memberTenantId)
    {
        // The cache key concatenates userId with the Guid's hyphenated text. For example, userId
        // u1 and tenant Guid g give u1 followed by the 36 characters of g.
        var cacheId = userId + memberTenantId;

        var cachedUserDataModel = GenericResourceCache
            .GetFromCacheOrDefault<UserDatabaseModel, UsersResourceArea>(cacheId);
        
        if (cachedUserDataModel is not null)
        {
            return cachedUserDataModel;
        }
        
        var requestUrl = $"api/integration/users/" + userId;

        requestUrl += "?organizationId=" + memberTenantId;

        using var result = await HttpClient.GetAsync(requestUrl);

        if (!result.IsSuccessStatusCode)
        {
            throw new ResourceNotFoundException("Could not get User data");
        }

        var userDatabaseModel = JsonSerializer.Deserialize<UserDatabaseModel>(
            await result.Content.ReadAsStringAsync(),
            _serializerOptions);

        if (userDatabaseModel is null)
        {
            return null;
        }

        // The model is stored under its DatabaseId, with cacheId passed as the extra argument. The
        // lookup above queries by cacheId, and GetUserByDbId passes null in this position.
        GenericResourceCache.AddOrUpdateResource<UserDatabaseModel, UsersResourceArea>(userDatabaseModel.DatabaseId, userDatabaseModel, cacheId);

        return userDatabaseModel;
    }
}
