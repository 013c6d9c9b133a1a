using Artemis.Common.DataModels;
using Framework.Common;
using ResourceServer.Client.Models;
using ResourceServer.Common.Models;
using ResourceServer.Common.Models.Resources.Classes;
using ResourceServer.Common.Models.Resources.Organizations;
using ResourceServer.Common.Models.Resources.UserFilters;
using ResourceServer.Common.Models.Resources.Users;
using ResourceServer.Common.Models.Resources.UserGroups;
using RangeOperations.Common.Models;

namespace ResourceServer.Client.Abstractions;

/// <summary>
/// Provides access to endpoints for fetching user related data.
/// </summary>
public interface IUsersResourceArea
{
    /// <summary>
    /// Fetches all existing user data records of all existing organizations.
    /// </summary>
    /// <param name="getSystemUsers">Indicating whether system users should be included.</param>
    /// <returns>Container with awaitable data.</returns>
    Task<MultipleItemsResponse<UserDataModel>> All(bool getSystemUsers = false);

    /// <summary>
    /// Fetch and return users in database based on the search criteria used.
    /// </summary>
    /// <param name="usersToSearch">Users to be searching for.</param>
    /// <returns>Awaitable task that contains users that match criteria used.</returns>
    Task<MultipleItemsResponse<UserContract>> SearchUsersByIdentification(List<SessionUserModel> usersToSearch);

    /// <summary>
    /// Get all user filter
    /// </summary>
    /// <returns></returns>
    Task<List<UserFilterContract>> GetAllUserFilters();

    /// <summary>
    /// Get users under filters
    /// </summary>
    /// <param name="request"></param>
    /// <returns></returns>
    Task<IntelligentAssignmentListUsersResponse> GetUsersUnderFilters(IntelligentAssignmentListUserRequest request);

    /// <summary>
    /// Get users under user ranking groups.
    /// </summary>
    /// <param name="request"></param>
    /// <returns></returns>
    Task<GetUsersDataUnderUserFiltersResponse> GetUsersUnderRankingGroups(GetUsersDataUnderUserFiltersRequest request);

    /// <summary>
    /// Gets all possible genders.
    /// </summary>
    /// <returns></returns>
    Task<GendersLookupResponse> GetGenders();
    
    /// <summary>
    /// Same like <see cref="All(bool)"/> but returns empty result in the case of a connection refused.
    /// </summary>
    /// <param name="getSystemUsers"></param>
    /// <returns></returns>
    [Obsolete("Only temporarily used to implement offline mode. Don't use in your own code!")]
    Task<MultipleItemsResponse<UserDataModel>> AllOrFallback(bool getSystemUsers = false);

    /// <summary>
    /// Searches users using the given parameters.
    /// </summary>
    /// <param name="filterParameters"></param>
    /// <returns></returns>
    [Obsolete("Only temporarily used to implement offline mode. Don't use in your own code!")]
    Task<MultipleItemsResponse<UserDataModel>> Search(SearchParameters filterParameters);

    /// <summary>
    /// Same like <see cref="Search"/> but returns empty result in the case of a connection refused.
    /// </summary>
    /// <param name="filterParameters"></param>
    /// <returns></returns>
    [Obsolete("Only temporarily used to implement offline mode. Don't use in your own code!")]
    Task<MultipleItemsResponse<UserDataModel>> SearchOrFallback(SearchParameters filterParameters);

    /// <summary>
    /// Filters users using the given parameters.
    /// </summary>
    /// <param name="filterParameters"></param>
    /// <returns></returns>
    [Obsolete("Only temporarily used to implement offline mode. Don't use in your own code!")]
    Task<MultipleItemsResponse<UserDataModel>> Filter(UsersFilterParameters filterParameters);

    /// <summary>
    /// Same like <see cref="Filter"/> but returns empty result in the case of a connection refused.
    /// </summary>
    /// <param name="filterParameters"></param>
    /// <returns></returns>
    [Obsolete("Only temporarily used to implement offline mode. Don't use in your own code!")]
    Task<MultipleItemsResponse<UserDataModel>> FilterOrFallback(UsersFilterParameters filterParameters);

    /// <summary>
    /// Fetches the first user matching the given parameters.
    /// </summary>
    /// <param name="searchParameters"></param>
    /// <returns></returns>
    [Obsolete("Only temporarily used to implement offline mode. Don't use in your own code!")]
    Task<SingleItemResponse<UserDataModel>> First(UserSearchParameters searchParameters);

    /// <summary>
    /// Same like <see cref="First"/> but returns empty result in the case of a connection refused.
    /// </summary>
    /// <param name="searchParameters"></param>
    /// <returns></returns>
    [Obsolete("Only temporarily used to implement offline mode. Don't use in your own code!")]
    Task<SingleItemResponse<UserDataModel>> FirstOrFallback(UserSearchParameters searchParameters);
    
    /// <summary>
    /// Fetches the user assigned to the given lane.
    /// </summary>
    /// <param name="lane"></param>
    /// <returns></returns>
    [Obsolete("Only temporarily used to implement offline mode. Don't use in your own code!")]
    Task<SingleItemResponse<UserDataModel>> LaneUser(int lane);

    /// <summary>
    /// Same like <see cref="LaneUser"/> but returns empty result in the case of a connection refused.
    /// </summary>
    /// <param name="lane"></param>
    /// <returns></returns>
    [Obsolete("Only temporarily used to implement offline mode. Don't use in your own code!")]
    Task<SingleItemResponse<UserDataModel>> LaneUserOrFallback(int lane);

    /// <summary>
    /// Get the cloud user organizations.
    /// </summary>
    /// <param name="shootingSportsCloudUserId"></param>
    /// <returns></returns>
    Task<List<MemberDataModel>> GetCloudUserOrganizations(Guid shootingSportsCloudUserId);

    /// <summary>
    /// Synchronize the cloud user
    /// </summary>
    /// <param name="contract"></param>
    /// <returns></returns>
    Task<SingleItemResponse<UserDataModel>> SynchronizeCloudUser(SynchronizeCloudUserContract contract);

    /// <summary>
    /// Attach cloud user indetity
    /// </summary>
    /// <param name="contract"></param>
    /// <returns></returns>
    Task AttachCloudUserIdentity(AttachCloudUserIdentityContract contract);


    /// <summary>
    /// Gets all possible user classes.
    /// </summary>
    /// <returns></returns>
    Task<ClassesLookupModel> GetClassesLookup();

    /// <summary>
    /// Gets all user filters.
    /// </summary>
    /// <returns></returns>
    Task<Result<List<UserFilterContract>>> GetUserFilters();

    /// <summary>
    /// Creates or updates a user filter.
    /// </summary>
    /// <param name="request"></param>
    /// <returns></returns>
    Task CreateOrUpdateUserFilter(UserFilterContract request);

    /// <summary>
    /// Deletes a user filter.
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    Task DeleteUserFilter(Guid id);

    /// <summary>
    /// Gets all user classes.
    /// </summary>
    /// <returns></returns>
    Task<GetAllClassesResponse> GetUserClasses();

    /// <summary>
    /// Updates a user class.
    /// </summary>
    /// <param name="request"></param>
    /// <returns></returns>
    Task UpdateUserClass(ClassContract request);

    /// <summary>
    /// Creates a user class.
    /// </summary>
    /// <param name="request"></param>
    /// <returns></returns>
    Task<Guid> CreateUserClass(CreateClassContract request);

    /// <summary>
    /// Deletes a user class.
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    Task DeleteUserClass(Guid id);

    /// <summary>
    /// Gets all user groups.
    /// </summary>
    /// <returns></returns>
    Task<UserGroupsLookupModel> GetUserGroupsLookup();
    
    /// <summary>
    /// Gets all existing groups.
    /// </summary>
    /// <returns></returns>
    Task<GetAllUserGroupsResponse> GetGroups();

    /// <summary>
    /// Updates a user group.
    /// </summary>
    /// <param name="request"></param>
    /// <returns></returns>
    Task UpdateUserGroup(UserGroupContract request);

    /// <summary>
    /// Creates a user group.
    /// </summary>
    /// <param name="request"></param>
    /// <returns></returns>
    Task<Guid> CreateUserGroup(CreateUserGroupContract request);

    /// <summary>
    /// Deletes a user group.
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    Task DeleteUserGroup(Guid id);

    /// <summary>
    /// Gets all possible organizations.
    /// </summary>
    /// <returns></returns>
    Task<OrganizationsLookupModel> GetOrganizationsLookup();

    /// <summary>
    /// Gets all existing organizations.
    /// </summary>
    /// <returns></returns>
    Task<GetAllOrganizationsResponse> GetOrganizations();

    /// <summary>
    /// Updates a user organization.
    /// </summary>
    /// <param name="request"></param>
    /// <returns></returns>
    Task UpdateOrganization(OrganizationContract request);

    /// <summary>
    /// Creates a user organization.
    /// </summary>
    /// <param name="request"></param>
    /// <returns></returns>
    Task<Guid> CreateOrganization(CreateOrganizationContract request);

    /// <summary>
    /// Deletes a user organization.
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    Task DeleteOrganization(Guid id);

    /// <summary>
    /// Fetches all existing nations.
    /// </summary>
    /// <returns></returns>
    Task<NationsLookupModels> GetNationsLookup();

    /// <summary>
    /// Fetches all existing data nations.
    /// </summary>
    /// <returns></returns>
    Task<GetAllNationsContract> GetAllNationsData();

    /// <summary>
    /// Gets all existing users with integrated pagination, search and sorting.
    /// </summary>
    /// <param name="take"></param>
    /// <param name="skip"></param>
    /// <param name="filter"></param>
    /// <param name="sort"></param>
    /// <returns></returns>
    Task<GetAllUsersResponse> GetUsers(int take, int skip, string filter, string sort);

    /// <summary>
    /// Updates a user.
    /// </summary>
    /// <param name="request"></param>
    /// <returns></returns>
    Task<CreateUpdateUserContract> UpdateUser(UserContract request);

    /// <summary>
    /// Creates a new user.
    /// </summary>
    /// <param name="request"></param>
    /// <returns></returns>
    Task<CreateUpdateUserContract> CreateUser(CreateUserContract request);

    /// <summary>
    /// Deletes a user.
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    Task DeleteUser(Guid id);

    /// <summary>
    /// Gets users of an organization with integrated pagination, search and sorting.
    /// </summary>
    /// <param name="request"></param>
    /// <returns></returns>
    Task<GetOrganizationUsersResponse> GetOrganizationUsers(GetOrganizationUsersContract request);

    /// <summary>
    /// Creates an organization user.
    /// </summary>
    /// <param name="request"></param>
    /// <returns></returns>
    Task<CreateOrganizationUsersResponse> CreateOrganizationUsers(CreateOrganizationUsersContract request);

    /// <summary>
    /// Updates an organization user.
    /// </summary>
    /// <param name="request"></param>
    /// <returns></returns>
    Task<UpdateOrganizationUsersResponse> UpdateOrganizationUsers(UpdateOrganizationUsersContract request);

    /// <summary>
    /// Prepares data suggestions that can be used for import flow.
    /// </summary>
    /// <param name="request"></param>
    /// <returns></returns>
    Task<AssignmentListPrepareDataResponse> PrepareAssignmentListImportData(AssignmentListPrepareDataRequest request);
}
