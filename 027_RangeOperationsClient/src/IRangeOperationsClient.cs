/*
 * Declares the contract for talking to the range operations service: readiness, lane and user
 * sessions, exercise results and their active connections, technical, flexible and intelligent
 * assignment lists, range competitions and ranking groups, repurchases and credit, cross-shot
 * checks, competition events and cleanup. Entities are keyed by Guid, while lanes are plain int
 * numbers. Every member returns a Task except
 * GetExerciseDataAndActiveConnectionForExerciseIdOrDefault and
 * GetActiveConnectionForCorrelationIdOrDefault, which return their values directly. Alongside the
 * calls, two events let a consumer react without polling.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using System;
using RangeOperations.Common.Models;
using RangeOperations.Common.Models.Contracts;
using RangeOperations.Common.Models.Contracts.AssignmentList;
using RangeOperations.Common.Models.Contracts.CompetitionEvents;
using RangeOperations.Common.Models.Contracts.Competitions;
using RangeOperations.Common.Models.Contracts.Competitions.ParticipationGroupsOpenFormatCompetitionModels;
using RangeOperations.Common.Models.Contracts.FlexibleAssignmentList;
using RangeOperations.Common.Models.Contracts.FlexibleAssignmentList.ExternalIntegration;
using RangeOperations.Common.Models.Contracts.IntelligentAssignmentList;
using RangeOperations.Common.Models.Contracts.RangeCompetition;
using RangeOperations.Common.Models.Contracts.ExerciseResultData;
using RangeOperations.Common.Models.Contracts.SmartTags;
using RangeOperations.Common.Models.Contracts.Statistics;
using Artemis.Common.DataModels;
using ResourceServer.Common.Models;
using RangeOperations.Common.Enums;
using Artemis.ComponentLibrary.Common.Models;
using RangeOperations.Common.ServiceInteraction;
using Artemis.Common.DataModels.SCloud;
using RangeOperations.Common.Models.Contracts.Users;
using Artemis.Common.DataModels.SmartTags;
using RangeOperations.Common.Models.Contracts.Cleanup;

namespace RangeOperations.Client
{
    /// <summary>
    /// Members sit in loose groups by area, and many of them take a request object rather than
    /// separate arguments, so adding a field to such a call changes the request type and not this
    /// signature.
    /// </summary>
    public interface IRangeOperationsClient
    {
        /// <summary>
        /// Subscribers receive a ChangedEventContract as the event argument; what raises it and
        /// when is left to the implementation.
        /// </summary>
        event EventHandler<ChangedEventContract> ChangedEvent;

        /// <summary>
        /// Readiness is exposed three ways: this event passes the new state as a bool,
        /// IsRangeOperationsReady returns it on demand, and WaitForRangeOperationsToBeReady gives a
        /// Task to await instead.
        /// </summary>
        event EventHandler<bool> ServerReadyChanged;
        Task<bool> IsRangeOperationsReady();
        Task WaitForRangeOperationsToBeReady();
        /// <summary>
        /// The lane is a plain int with no range expressed in the type, so an invalid lane number
        /// is only caught by the implementation.
        /// </summary>
        Task<LaneDataRecoveryInformationResponse> GetActiveLaneRecoveryInformation(int lane);
        /// <summary>
        /// Settings travel as a single string, so any structure inside them is opaque to this
        /// contract.
        /// </summary>
        Task UpdateLaneSettings(int lane, string settings);

        /// <summary>
        /// Issuing a login and pairing a tag use separate request types and return different
        /// models, so the two are distinct steps for a caller.
        /// </summary>
        Task<SmartTagTokenInfoModel> IssueSmartTagLogin(IssueSmartTagLoginRequest loginRequest);
        Task<ShootingSportsCloudTagModel> PairSmartTag(PairSmartTagLoginRequest request);
        /// <summary>
        /// Both bounds are nullable, so either can be passed as null; how a null bound is treated
        /// is up to the implementation.
        /// </summary>
        Task<List<LoginCounterModel>> GetLoginCounters(DateTime? from, DateTime? to);
        /// <summary>
        /// suppressPredefinedExercise defaults to false here and in RequestStartUserSession; in C#
        /// an optional parameter's default is taken from the type the caller uses, so calls through
        /// this interface get false when it is omitted.
        /// </summary>
        Task RequestStartGuestSession(int lane, bool suppressPredefinedExercise = false);
        Task RequestStartUserSession(UserDataModel user, int lane, bool suppressPredefinedExercise = false);
        /// <summary>
        /// Cloud session calls take request objects, while stop and clean-up take only the session
        /// Guid.
        /// </summary>
        Task StartCloudUserSession(StartCloudUserSessionRequest request);
        Task PromoteCloudUserSessionRequest(PromoteCloudUserSessionRequest request);
        Task DisconnectCloudFirerSession(Guid sessionId);
        Task AttachCloudUserIdentity(AttachCloudUserIdentityRequest request);
        /// <summary>
        /// Stopping and cleaning up a session are separate calls on the same session id.
        /// </summary>
        Task RequestStopUserSession(Guid sessionId);
        Task RequestCleanUpUserSession(Guid sessionId);
        /// <summary>
        /// Returns a list of lane numbers, which may be empty when no lane fits the user.
        /// </summary>
        Task<List<int>> GetPossibleFreeLanesForUser(UserDataModel user);
        Task<bool> IsShootingSportsCloudSession(Guid sessionId);

        /// <summary>
        /// A list comes back, so a pin may match several users or none.
        /// </summary>
        Task<List<UserDataModel>> GetUserDataByPin(string pin);
        Task<UserDataModel> InitiateCloudLogin(Guid loginCorrelationId);
        Task<UserMemberships> GetCloudUserOrganizations(GetCloudUserOrganizationsRequest request);


        Task<CompetitionCollection> GetCompetitionCollection(Guid sessionId);

        /// <summary>
        /// Result data and the connection definition are raw strings, so their format is defined
        /// outside this contract; the stop and suspend calls below identify the exercise by Guid
        /// and also pass a shot count and the final or suspended result string.
        /// </summary>
        Task StartActiveConnectionForExercise(string initialExerciseResultData, string activeConnectionDefinition);

        Task StopActiveConnectionForExercise(Guid exerciseId, int nrOfCompetitionShots,
            string finalExerciseResultData);

        Task SuspendActiveConnectionForExercise(Guid exerciseId, int nrOfCompetitionShots,
            string suspendedExerciseResultData);

        Task UpdateExerciseNameForExerciseId(Guid exerciseId, string exerciseName);
        Task UpdateExerciseCommentForExerciseId(Guid exerciseId, string comment);

        Task SuspendExercise(int lane);
        Task<SuspendedExercisesResponse> GetSuspendedExercises(GetSuspendedExercisesRequest request);

        /// <summary>
        /// Takes both the target lane and the suspended result id, pairing with
        /// GetSuspendedExercises to find the ids.
        /// </summary>
        Task RunSuspendedExerciseOnLane(int lane, Guid exerciseResultId);


        Task
            UpdateExerciseUserSpecificDataForExerciseId(Guid exerciseId,
                string userSpecificData);

        /// <summary>
        /// Looks up by assignment id and is awaited, while the next member looks up by exercise id
        /// synchronously.
        /// </summary>
        Task<ExerciseDataWithActiveConnection> GetExerciseDataAndActiveConnectionForAssignmentIdOrDefault(
            Guid exerciseAssignmentId);

        /// <summary>
        /// One of only two synchronous members, so it can be called without await but blocks the
        /// caller for as long as the lookup takes.
        /// </summary>
        ExerciseDataWithActiveConnection GetExerciseDataAndActiveConnectionForExerciseIdOrDefault(Guid exerciseId);
        /// <summary>
        /// Also synchronous, returning the connection definition as a string for a correlation id.
        /// </summary>
        string GetActiveConnectionForCorrelationIdOrDefault(Guid correlationId);
        Task<string> GetExerciseResultData(Guid exerciseId);
        Task<GetDbSizeResponse> GetDbSize();

        /// <summary>
        /// The firer id is a string, whereas most other ids in this contract are Guids.
        /// </summary>
        Task<SingleItemResponse<GetUserExerciseHistoryResponse>> GetUserExerciseHistory(string firerId,
            Guid organizationId);

        Task<SingleItemResponse<ExerciseResponse>> GetExerciseLaneResult(int lane);

        /// <summary>
        /// Paging uses plain int take and skip with no defaults, and filter and sort are free-form
        /// strings.
        /// </summary>
        Task<GetExercisesResponse> SearchAllExercises(int take, int skip, string filter, string sort,
            bool includeResultData);
        Task<GetFilteredExerciseResultDataResponse> GetFilteredExerciseResultData(GetFilteredExerciseResultDataRequest request);

        Task<GetAllExercisesResultResponse> GetAllExerciseResults(GetAllExercisesRequest request);
        Task CleanupData(CleanupSessionDataRequest request);
        /// <summary>
        /// The lane is nullable, so callers may pass null; what null selects is left to the
        /// implementation.
        /// </summary>
        Task ForceStopUserSessions(int? lane);
        Task ChangeUserInSessionExercise(ChangeUserInSessionRequest request);

        Task<GetUserSessionOccupationStateResponse> GetLanesOccupationState(GetUserSessionOccupationStateRequest request);

        /// <summary>
        /// Moving a session and its exercise is one request-and-response call rather than a stop
        /// followed by a start.
        /// </summary>
        Task<ChangeLaneOfActiveSessionAndExerciseResponse> ChangeLaneOfActiveSessionAndExercise(ChangeLaneOfActiveSessionAndExerciseRequest request);
        /// <summary>
        /// Takes several lane numbers at once and returns items of the type nested inside
        /// AllLanesExercisesInfoResponse.
        /// </summary>
        Task<MultipleItemsResponse<AllLanesExercisesInfoResponse.LanesExercisesInfoResponse>> GetLanesResult(
            List<int> lanes);
        Task<ExerciseRecoveryResponse> GetResultRecoveryData(Guid sessionId, Guid exerciseId);

        Task<MultipleItemsResponse<UserInSessionResponse>> GetUserInSessionExercise(Guid exerciseId);
        Task<UserSessionInformation> GetActiveUserSessionInformationForLaneOrDefault(int lane);


        /// <summary>
        /// Creating and updating a technical list both return a Guid, as does creating a flexible
        /// list.
        /// </summary>
        Task<Guid> UpdateTechnicalAssignment(UpdateAssignmentListRequest request);
        Task<Guid> CreateTechnicalAssignment(CreateTechnicalAssignmentListRequest request);
        Task<Guid> CreateFlexibleAssignment(CreateFlexibleAssignmentListRequest request);

        Task<GetFlexibleLaneOccupationResponse> GetFlexibleAssignmentListActiveLanes();

        Task AddItemToIntelligentAssignmentList(AddIntelligentAssignmentListParticipationGroupRequest request);
        Task AddExercisesToGroups(AddExercisesToParticipationGroupsRequest request);

        /// <summary>
        /// One call both activates and deactivates, chosen by the bool; the participation group id
        /// is optional.
        /// </summary>
        Task ActivateIntelligentAssignment(Guid intelligentAssignmentId, bool activate, Guid? participationGroupId);

        /// <summary>
        /// Takes the same list id and optional group id as ActivateIntelligentAssignment and
        /// returns users instead of acting.
        /// </summary>
        Task<List<UserContract>> GetInfoActivateIntelligentAssignment(Guid intelligentAssignmentId,
            Guid? participationGroupId);

        Task ClearIntelligentAssignment(Guid intelligentAssignmentId);

        Task CopyIntelligentAssignmentList(CopyIntelligentAssignmentListRequest request);

        /// <summary>
        /// User items and user filters are deleted by their own Guids within the list id, so both
        /// ids are needed.
        /// </summary>
        Task DeleteUserItemFromIntelligentAssignmentList(Guid assignmentListId, Guid userItemId);
        Task DeleteUserFilterFromIntelligentAssignmentList(Guid assignmentListId, Guid userFilterId);
        Task<ExercisesInIntelligentAssignmentListResponse> GetIntelligentAssignmentListExercises(Guid assignmentListId);

        Task<RangeCompetitionsResponse> GetAllRangeCompetitions();
        Task<RangeCompetitionBaseDataResponse> GetCompetitionBaseData(Guid rangeCompetitionBaseDataId);
        Task<Guid> CreateRangeCompetition(CreateRangeCompetitionRequest request);
        Task<CopyCompetitionResponse> CopyCompetition(CopyCompetitionRequest request);
        Task DeleteRangeCompetition(Guid competitionId);
        Task UpdateRangeCompetitionBaseData(UpdateRangeCompetitionBaseDataRequest request);

        /// <summary>
        /// Like ActivateIntelligentAssignment, one bool selects activation or deactivation.
        /// </summary>
        Task ActivateCompetition(Guid baseDataId, bool activate);
        Task<GetRankingExercisesResponse> GetRankingGroupsExerciseResults(Guid competitionBaseDataId);

        Task<RankingResponse> GetRankingExerciseResult(GetRankingGroupResultsRankingRequest request);

        Task<GetAllFlexibleAssignmentListsDescriptionResponse> ParticipationGroupsOpenFormatCompetitionAssignmentLists(
            Guid rangeCompetitionBaseDataId);

        Task<ParticipationGroupsOpenFormatCompetitionResponse> ParticipationGroupsOpenFormatCompetitionGetDetails(
            Guid rangeCompetitionBaseDataId);

        Task<ParticipationGroupsOpenFormatCompetitionRankingGroupsResponse>
            ParticipationGroupsOpenFormatCompetitionGetRankingGroups(
                Guid assignmentListId);

        Task ParticipationGroupsOpenFormatCompetitionCreateRankingGroup(
            ParticipationGroupsOpenFormatCompetitionRangingGroupCreationRequest request);

        Task DeleteRankingGroup(Guid rankingGroupId);

        Task<GetAllUsersContract> ParticipationGroupsOpenFormatCompetitionGetUsers(Guid assignmentListId);

        /// <summary>
        /// A single add and a batch add exist side by side, each with its own request and response
        /// type.
        /// </summary>
        Task<UserAddedToCompetitionResponse> ParticipationGroupsOpenFormatCompetitionAddUser(
            AddUserToAssignmentListRequest request);
        Task<UserAddedToCompetitionResponseBatch> ParticipationGroupsOpenFormatCompetitionAddUserBatch(
            AddUserToAssignmentListRequestBatch request);

        /// <summary>
        /// Price lookup, single and bulk repurchase and cancellation all key on an exercise item
        /// Guid or a request wrapping it.
        /// </summary>
        Task<RepurchasePriceResponse> GetRepurchasePriceForExerciseType(Guid exerciseItemId);
        Task RepurchaseExercise(RepurchaseRequest request);
        Task RepurchaseExerciseBulk(RepurchaseRequestBulk request);
        Task RepurchaseCancelExercise(Guid exerciseItemId);

        Task RepurchaseCancelBulkExercise(ExerciseBulkRepurchaseCancelRequest request);

        Task ChangeParticipationGroupOrder(ChangeParticipationGroupOrderRequest request);

        Task UpdateIntelligentRankingList(UpdateRankingGroupsRequest request);

        Task<IntelligentAssignmentListUserFiltersResponse> GetAssignmentListUserFilters(Guid assignmentListId);

        Task MoveUserToAnotherParticipationGroup(MoveUserToDifferentParticipationGroupRequest request);

        Task AddUserBalanceAmount(AdjustUserCreditBalanceRequest request);

        Task AddExerciseToUserItem(AddExerciseToUserItemRequest request);


        Task DeleteTechnicalAssignment(Guid technicalAssignmentId);

        Task DeleteFlexibleAssignment(Guid flexibleAssignmentId);

        Task AddUserToFlexibleAssignmentList(Guid assignmentListId, string memberId, Guid organizationId);

        Task<GetTechnicalAssignmentListResponse> GetTechnicalAssignment(Guid id);

        /// <summary>
        /// Skip and take are nullable here, unlike SearchAllExercises, and sort and filter are
        /// strings.
        /// </summary>
        Task<GetFlexibleAssignmentListContract> GetFlexibleAssignment(Guid id, int? skip, int? take, string sort,
            string filter);

        Task<GetIntelligentAssignmentListContract> GetInteligentAssignment(Guid id);

        /// <summary>
        /// Takes the same contract type that GetFlexibleAssignment returns, so a fetched list can
        /// be edited and sent back under its id.
        /// </summary>
        Task UpdateFlexibleAssignmentData(Guid id,
            GetFlexibleAssignmentListContract request);

        Task UpdateFlexibleAssignmentListExerciseCount(Guid exerciseItemId, int count);
        Task DeleteFlexibleAssignmentListExercise(Guid exerciseItemId);
        Task DeleteFlexibleAssignmentListUser(Guid userItemId);
        Task ApplyFlexibleLanesAssignmentList(Guid id);

        Task StopFlexibleLanesAssignmentList(Guid id);

        Task<GetAllTechnicalAssignmentListsDescriptionResponse> GetAllTechnicalAssignments();
        Task<GetAllFlexibleAssignmentListsDescriptionResponse> GetAllFlexibleAssignments();

        /// <summary>
        /// Querying the consumption type and consuming are separate calls on the same assignment
        /// id.
        /// </summary>
        Task<GetConsumptionTypeResponse> GetAssignmentConsumptionType(Guid assignmentId);

        Task<ConsumptionResponse> ConsumeAssignment(Guid assignmentId);
        Task UpdateTechnicalAssignmentBaseData(Guid id, UpdateTechnicalAssignmentListNameRequest request);

        Task UpdateFlexibleAssignmentBaseData(Guid id,
            UpdateFlexibleAssignmentListNameRequest request);

        Task ImportTechnicalAssignment(ImportAssignmentListRequest request);

        Task<RangeShotValidatorSettingsResponse> GetRangeShotValidatorSettings();
        /// <summary>
        /// Checking and registering a cross shot take the shot id, lane and timestamp, while the
        /// redeclare call takes a wasCrossShot flag instead of a time.
        /// </summary>
        Task<bool> CheckDeclareCrossShotAsOwnShot(Guid shotId, int lane, DateTimeOffset timeStamp);
        Task RegisterCrossShot(Guid shotId, int lane, DateTimeOffset timeStamp);
        Task SpecialShotRedeclaredAsOwnShot(Guid shotId, int lane, bool wasCrossShot);

        Task<ActiveExerciseCollection> GetActiveExerciseCollection(GetActiveExerciseCollectionRequest request);
        Task<ActiveExerciseCollection> GetAllActiveExercises();

        /// <summary>
        /// These integration members mirror the regular flexible list calls; the create here takes
        /// the same CreateFlexibleAssignmentListRequest as CreateFlexibleAssignment.
        /// </summary>
        Task<GetUsersAssignmentsResponse> FlexibleAssignmentList_Integration_GetMemberAssignments(
            GetUserAssignmentsRequest request);
        Task<DeleteNotStartedExercisesResponse> FlexibleAssignmentList_Integration_DeleteNotStartedExercises(
            DeleteNotStartedExercisesRequest request);
        Task<Guid> FlexibleAssignmentList_Integration_Create(CreateFlexibleAssignmentListRequest request);
        Task<GetFlexibleAssignmentListContract>
            FlexibleAssignmentList_Integration_Get(Guid assignmentListId);
        Task FlexibleAssignmentList_Integration_AddExerciseToAssignmentList(
            AddExercisesToAssignmentListRequest request);
        Task FlexibleAssignmentList_Integration_AddExerciseToAssignmentListBatch(
            AddExercisesToAssignmentListBatchRequest request);

        /// <summary>
        /// Create and update share CompetitionEventContract, but only create returns a Guid; event
        /// data comes back as a raw string.
        /// </summary>
        Task<Guid> CreateCompetitionEvent(CompetitionEventContract request);
        Task UpdateCompetitionEvent(CompetitionEventContract request);
        Task DeleteCompetitionEvent(Guid eventId);
        Task<string> GetCompetitionEventData(Guid eventId);
        /// <summary>
        /// The list is filtered by the two enum values passed.
        /// </summary>
        Task<CompetitionEventListContract> GetCompetitionEventList(CompetitionEventLevelType eventType, CompetitionEventState eventState);
        /// <summary>
        /// Cleanup settings are read and saved as request and response objects, and a manual run is
        /// a separate call.
        /// </summary>
        Task<GetCleanupSettingsResponse> GetCleanupSettings();
        Task SaveCleanupSettings(SaveCleanupSettingRequest request);
        Task CleanupManual(CleanupRequest request);
    }
}
