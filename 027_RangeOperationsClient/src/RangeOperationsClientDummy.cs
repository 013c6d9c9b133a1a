/*
 * Stands in for the range-operations client without contacting any server, implementing
 * IRangeOperationsClient so it can be passed wherever that interface is expected. The two
 * readiness members return already-completed tasks that report the server as ready.
 * GetPossibleFreeLanesForUser makes up a random set of lane numbers from 1 to 100. Every other
 * member throws NotImplementedException directly from its body, so only the readiness checks and
 * the lane query can be driven through this class. No state is kept between calls and no call
 * order is required.
 */
using RangeOperations.Common.Models;
using RangeOperations.Common.ServiceInteraction;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Artemis.Common.DataModels;
using Artemis.Common.DataModels.SCloud;
using Artemis.Common.DataModels.SmartTags;
using Artemis.ComponentLibrary.Common.Models;
using RangeOperations.Common;
using RangeOperations.Common.Enums;
using RangeOperations.Common.Models.Contracts;
using RangeOperations.Common.Models.Contracts.AssignmentList;
using RangeOperations.Common.Models.Contracts.Cleanup;
using RangeOperations.Common.Models.Contracts.CompetitionEvents;
using RangeOperations.Common.Models.Contracts.Competitions;
using RangeOperations.Common.Models.Contracts.Competitions.ParticipationGroupsOpenFormatCompetitionModels;
using RangeOperations.Common.Models.Contracts.ExerciseResultData;
using RangeOperations.Common.Models.Contracts.FlexibleAssignmentList;
using RangeOperations.Common.Models.Contracts.FlexibleAssignmentList.ExternalIntegration;
using RangeOperations.Common.Models.Contracts.IntelligentAssignmentList;
using RangeOperations.Common.Models.Contracts.RangeCompetition;
using RangeOperations.Common.Models.Contracts.SmartTags;
using RangeOperations.Common.Models.Contracts.Statistics;
using RangeOperations.Common.Models.Contracts.Users;
using ResourceServer.Common.Models;

namespace RangeOperations.Client
{
	/// <summary>
	/// None of the Task-returning members are marked async, so a NotImplementedException leaves the
	/// call itself rather than being stored in a returned task. Code such as var t =
	/// client.GetDbSize(); await t; fails on the first statement, so a try/catch must enclose the
	/// call and not only the await.
	/// </summary>
	public class RangeOperationsClientDummy : IRangeOperationsClient
	{
		public event EventHandler<ChangedEventContract> ChangedEvent;
#pragma warning disable CS0067
		public event EventHandler<bool> ServerReadyChanged;
#pragma warning restore CS0067
		/// <summary>
		/// Completes synchronously with true, so an awaiting caller continues without suspending
		/// and never gets a not-ready answer from this class.
		/// </summary>
		public Task<bool> IsRangeOperationsReady()
		{
			return Task.FromResult(true);
		}

		/// <summary>
		/// Returns a completed Task&lt;bool&gt; through the plain Task return type. Awaiting it
		/// yields no value and finishes at once, so callers that wait for readiness go on
		/// immediately.
		/// </summary>
		public Task WaitForRangeOperationsToBeReady()
		{
			return Task.FromResult(true);
		}

		/// <summary>
		/// The lane argument is never read. The exception is raised for any number passed,
		/// including zero or negative lanes, and the same holds for the other lane-based members
		/// below.
		/// </summary>
		public Task<LaneDataRecoveryInformationResponse> GetActiveLaneRecoveryInformation(int lane)
		{
			throw new NotImplementedException();
		}

		public Task UpdateLaneSettings(int lane, string settings)
		{
			throw new NotImplementedException();
		}

		public Task<SmartTagTokenInfoModel> IssueSmartTagLogin(IssueSmartTagLoginRequest loginRequest)
		{
			throw new NotImplementedException();
		}

		public Task<ShootingSportsCloudTagModel> PairSmartTag(PairSmartTagLoginRequest request)
		{
			throw new NotImplementedException();
		}

		/// <summary>
		/// The @ prefix only lets the parameter be named from, so callers passing named arguments
		/// write from: and to:. Whether either bound is null makes no difference, because the body
		/// throws first.
		/// </summary>
		public Task<List<LoginCounterModel>> GetLoginCounters(DateTime? @from, DateTime? to)
		{
			throw new NotImplementedException();
		}

		/// <summary>
		/// Default values such as suppressPredefinedExercise = false are taken from the static type
		/// at the call site. A call through IRangeOperationsClient uses the interface's default,
		/// while a call through this class uses the one written here.
		/// </summary>
		public Task RequestStartGuestSession(int lane, bool suppressPredefinedExercise = false)
		{
			throw new NotImplementedException();
		}

		public Task RequestStartUserSession(UserDataModel user, int lane, bool suppressPredefinedExercise = false)
		{
			throw new NotImplementedException();
		}

		public Task StartCloudUserSession(StartCloudUserSessionRequest request)
		{
			throw new NotImplementedException();
		}

		public Task PromoteCloudUserSessionRequest(PromoteCloudUserSessionRequest request)
		{
			throw new NotImplementedException();
		}

		/// <summary>
		/// Throws for any session id, including Guid.Empty, so no cloud session is ever
		/// disconnected through this class.
		/// </summary>
		public Task DisconnectCloudFirerSession(Guid sessionId)
		{
			throw new NotImplementedException();
		}

		public Task AttachCloudUserIdentity(AttachCloudUserIdentityRequest request)
		{
			throw new NotImplementedException();
		}

		public Task RequestStopUserSession(Guid sessionId)
		{
			throw new NotImplementedException();
		}

		public Task RequestCleanUpUserSession(Guid sessionId)
		{
			throw new NotImplementedException();
		}

		/// <summary>
		/// Builds the list by flipping a fair coin for each lane from 1 to 100. The user argument
		/// plays no part in the result, so every user gets the same kind of answer.
		/// </summary>
		public Task<List<int>> GetPossibleFreeLanesForUser(UserDataModel user)
		{
			var lanes = new List<int>();
			// A new Random without a fixed seed is created on each call, so results differ between
			// calls and can't be replayed by the caller.
			var rnd = new Random();
			// The upper bound is inclusive, so lane 100 can be chosen while lane 0 never is. Lanes
			// are visited in ascending order, so the result is sorted and holds no duplicates.
			for (int i = 1; i <= 100; i++)
			{
				// Next(2) returns 0 or 1 with equal chance, so each lane is kept with probability
				// one half and about 50 lanes come back on average. For example, draws of 0, 1, 0
				// for lanes 1 to 3 keep lanes 1 and 3. An empty list is possible, though very
				// unlikely.
				if (rnd.Next(2) == 0)
				{
					lanes.Add(i);
				}
			}

			// Wraps the list in an already-completed task, and the caller receives that list
			// instance itself. A later call builds a fresh list, so changes made to this one do
			// not carry over.
			return Task.FromResult(lanes);
		}

		public Task<bool> IsShootingSportsCloudSession(Guid sessionId)
		{
			throw new NotImplementedException();
		}

		public Task<List<UserDataModel>> GetUserDataByPin(string pin)
		{
			throw new NotImplementedException();
		}

		public Task<UserDataModel> InitiateCloudLogin(Guid loginCorrelationId)
		{
			throw new NotImplementedException();
		}

		public Task<UserMemberships> GetCloudUserOrganizations(GetCloudUserOrganizationsRequest request)
		{
			throw new NotImplementedException();
		}

		public Task<CompetitionCollection> GetCompetitionCollection(Guid sessionId)
		{
			throw new NotImplementedException();
		}

		public Task<ExerciseDataWithActiveConnection> GetExerciseDataAndActiveConnectionForAssignmentIdOrDefault(Guid exerciseAssignmentId)
		{
			throw new NotImplementedException();
		}

		/// <summary>
		/// Unlike most members this one is synchronous, so the exception goes straight to the
		/// caller with no task involved. Despite the OrDefault suffix it throws rather than
		/// returning null for an unknown id.
		/// </summary>
		public ExerciseDataWithActiveConnection GetExerciseDataAndActiveConnectionForExerciseIdOrDefault(Guid exerciseId)
		{
			throw new NotImplementedException();
		}

		/// <summary>
		/// Also synchronous; it throws for every correlation id instead of returning a default
		/// string.
		/// </summary>
		public string GetActiveConnectionForCorrelationIdOrDefault(Guid correlationId)
		{
			throw new NotImplementedException();
		}

		public Task<string> GetExerciseResultData(Guid exerciseId)
		{
			throw new NotImplementedException();
		}

		public Task<GetDbSizeResponse> GetDbSize()
		{
			throw new NotImplementedException();
		}

		/// <summary>
		/// This is one of two GetUserExerciseHistory overloads; the other takes a user database id.
		/// Both throw, so which overload is chosen does not change the outcome.
		/// </summary>
		public Task<SingleItemResponse<GetUserExerciseHistoryResponse>> GetUserExerciseHistory(string firerId, Guid organizationId)
		{
			throw new NotImplementedException();
		}

		/// <summary>
		/// The paging values take and skip are never checked, so zero or negative values reach the
		/// same exception as valid ones.
		/// </summary>
		public Task<GetExercisesResponse> SearchAllExercises(int take, int skip, string filter, string sort, bool includeResultData)
		{
			throw new NotImplementedException();
		}

		public Task<GetAllExercisesResultResponse> GetAllExerciseResults(GetAllExercisesRequest request)
		{
			throw new NotImplementedException();
		}

		public Task CleanupData(CleanupSessionDataRequest request)
		{
			throw new NotImplementedException();
		}

		/// <summary>
		/// A null lane and a specific lane number end the same way; no session is stopped.
		/// </summary>
		public Task ForceStopUserSessions(int? lane)
		{
			throw new NotImplementedException();
		}

		public Task ChangeUserInSessionExercise(ChangeUserInSessionRequest request)
		{
			throw new NotImplementedException();
		}

		public Task<GetUserSessionOccupationStateResponse> GetLanesOccupationState(GetUserSessionOccupationStateRequest request)
		{
			throw new NotImplementedException();
		}

		public Task<ChangeLaneOfActiveSessionAndExerciseResponse> ChangeLaneOfActiveSessionAndExercise(ChangeLaneOfActiveSessionAndExerciseRequest request)
		{
			throw new NotImplementedException();
		}

		public Task<MultipleItemsResponse<AllLanesExercisesInfoResponse.LanesExercisesInfoResponse>> GetLanesResult(List<int> lanes)
		{
			throw new NotImplementedException();
		}

		public Task<SingleItemResponse<ExerciseResponse>> GetExerciseLaneResult(int lane)
		{
			throw new NotImplementedException();
		}

		public Task<ExerciseRecoveryResponse> GetResultRecoveryData(Guid sessionId, Guid exerciseId)
		{
			throw new NotImplementedException();
		}

		public Task<MultipleItemsResponse<UserInSessionResponse>> GetUserInSessionExercise(Guid exerciseId)
		{
			throw new NotImplementedException();
		}

		/// <summary>
		/// The OrDefault suffix does not mean a completed task with null here: the call throws
		/// before any task exists.
		/// </summary>
		public Task<UserSessionInformation> GetActiveUserSessionInformationForLaneOrDefault(int lane)
		{
			throw new NotImplementedException();
		}

		public Task<Guid> UpdateTechnicalAssignment(UpdateAssignmentListRequest request)
		{
			throw new NotImplementedException();
		}

		/// <summary>
		/// Creating a technical assignment list throws before any Guid is produced. No id is ever
		/// available for later calls such as GetTechnicalAssignment or DeleteTechnicalAssignment.
		/// </summary>
		public Task<Guid> CreateTechnicalAssignment(CreateTechnicalAssignmentListRequest request)
		{
			throw new NotImplementedException();
		}



		/// <summary>
		/// Like the technical variant, no flexible list id is ever returned. Follow-up calls such
		/// as ApplyFlexibleLanesAssignmentList therefore have nothing real to act on.
		/// </summary>
		public Task<Guid> CreateFlexibleAssignment(CreateFlexibleAssignmentListRequest request)
		{
			throw new NotImplementedException();
		}

		public Task<GetFlexibleLaneOccupationResponse> GetFlexibleAssignmentListActiveLanes()
		{
			throw new NotImplementedException();
		}

		public Task AddItemToIntelligentAssignmentList(AddIntelligentAssignmentListParticipationGroupRequest request)
		{
			throw new NotImplementedException();
		}

		public Task AddExercisesToGroups(AddExercisesToParticipationGroupsRequest request)
		{
			throw new NotImplementedException();
		}

		/// <summary>
		/// Whether activate is true or false, and whether participationGroupId is null or set, the
		/// call throws in the same way.
		/// </summary>
		public Task ActivateIntelligentAssignment(Guid intelligentAssignmentId, bool activate, Guid? participationGroupId)
		{
			throw new NotImplementedException();
		}

		public Task<List<UserContract>> GetInfoActivateIntelligentAssignment(Guid intelligentAssignmentId, Guid? participationGroupId)
		{
			throw new NotImplementedException();
		}

		public Task ClearIntelligentAssignment(Guid intelligentAssignmentId)
		{
			throw new NotImplementedException();
		}

		public Task CopyIntelligentAssignmentList(CopyIntelligentAssignmentListRequest request)
		{
			throw new NotImplementedException();
		}

		public Task DeleteUserItemFromIntelligentAssignmentList(Guid assignmentListId, Guid userItemId)
		{
			throw new NotImplementedException();
		}

		public Task DeleteUserFilterFromIntelligentAssignmentList(Guid assignmentListId, Guid userFilterId)
		{
			throw new NotImplementedException();
		}

		public Task<ExercisesInIntelligentAssignmentListResponse> GetIntelligentAssignmentListExercises(Guid assignmentListId)
		{
			throw new NotImplementedException();
		}

		public Task<RangeCompetitionsResponse> GetAllRangeCompetitions()
		{
			throw new NotImplementedException();
		}

		public Task<RangeCompetitionBaseDataResponse> GetCompetitionBaseData(Guid rangeCompetitionBaseDataId)
		{
			throw new NotImplementedException();
		}

		public Task<RangeCompetitionBaseDataResponse> GetCompetitionDetails(Guid competitionId, CompetitionFormat format)
		{
			throw new NotImplementedException();
		}

		public Task<Guid> CreateRangeCompetition(CreateRangeCompetitionRequest request)
		{
			throw new NotImplementedException();
		}


		public Task<CopyCompetitionResponse> CopyCompetition(CopyCompetitionRequest request)
		{
			throw new NotImplementedException();
		}

		/// <summary>
		/// This is the first of two DeleteRangeCompetition overloads. The compiler picks it when no
		/// CompetitionFormat is passed, and the two-argument form throws just as this one does.
		/// </summary>
		public Task DeleteRangeCompetition(Guid competitionId)
		{
			throw new NotImplementedException();
		}

		public Task UpdateRangeCompetitionBaseData(UpdateRangeCompetitionBaseDataRequest request)
		{
			throw new NotImplementedException();
		}

		public Task ActivateCompetition(Guid baseDataId, bool activate)
		{
			throw new NotImplementedException();
		}

		public Task<GetRankingExercisesResponse> GetRankingGroupsExerciseResults(Guid competitionBaseDataId)
		{
			throw new NotImplementedException();
		}

		public Task<RankingResponse> GetRankingExerciseResult(GetRankingGroupResultsRankingRequest request)
		{
			throw new NotImplementedException();
		}


		public Task<GetAllFlexibleAssignmentListsDescriptionResponse> ParticipationGroupsOpenFormatCompetitionAssignmentLists(Guid rangeCompetitionBaseDataId)
		{
			throw new NotImplementedException();
		}

		public Task<ParticipationGroupsOpenFormatCompetitionResponse> ParticipationGroupsOpenFormatCompetitionGetDetails(Guid rangeCompetitionBaseDataId)
		{
			throw new NotImplementedException();
		}

		public Task<ParticipationGroupsOpenFormatCompetitionRankingGroupsResponse>
			ParticipationGroupsOpenFormatCompetitionGetRankingGroups(Guid assignmentListId)
		{
			throw new NotImplementedException();
		}

		public Task ParticipationGroupsOpenFormatCompetitionCreateRankingGroup(
			ParticipationGroupsOpenFormatCompetitionRangingGroupCreationRequest request)
		{
			throw new NotImplementedException();
		}

		public Task DeleteRankingGroup(Guid rankingGroupId)
		{
			throw new NotImplementedException();
		}

		public Task<GetAllUsersContract>
			ParticipationGroupsOpenFormatCompetitionGetUsers(Guid assignmentListId)
		{
			throw new NotImplementedException();
		}

		public Task<UserAddedToCompetitionResponse> ParticipationGroupsOpenFormatCompetitionAddUser(AddUserToAssignmentListRequest request)
		{
			throw new NotImplementedException();
		}

		public Task<UserAddedToCompetitionResponseBatch> ParticipationGroupsOpenFormatCompetitionAddUserBatch(AddUserToAssignmentListRequestBatch request)
		{
			throw new NotImplementedException();
		}


		public Task DeleteRangeCompetition(Guid competitionId, CompetitionFormat format)
		{
			throw new NotImplementedException();
		}

		public Task UpdateRangeCompetition(UpdateRangeCompetitionBaseDataRequest request)
		{
			throw new NotImplementedException();
		}


		/// <summary>
		/// The price lookup and all repurchase members below throw, including the single, bulk and
		/// cancel forms. No price is ever read and no repurchase is ever recorded through this
		/// class.
		/// </summary>
		public Task<RepurchasePriceResponse> GetRepurchasePriceForExerciseType(Guid exerciseItemId)
		{
			throw new NotImplementedException();
		}

		public Task RepurchaseExercise(RepurchaseRequest request)
		{
			throw new NotImplementedException();
		}

		public Task RepurchaseExerciseBulk(RepurchaseRequestBulk request)
		{
			throw new NotImplementedException();
		}

		public Task RepurchaseCancelExercise(Guid exerciseItemId)
		{
			throw new NotImplementedException();
		}

		public Task RepurchaseCancelBulkExercise(ExerciseBulkRepurchaseCancelRequest request)
		{
			throw new NotImplementedException();
		}

		public Task ChangeParticipationGroupOrder(ChangeParticipationGroupOrderRequest request)
		{
			throw new NotImplementedException();
		}

		public Task UpdateIntelligentRankingList(UpdateRankingGroupsRequest request)
		{
			throw new NotImplementedException();
		}

		public Task<IntelligentAssignmentListUserFiltersResponse> GetAssignmentListUserFilters(Guid assignmentListId)
		{
			throw new NotImplementedException();
		}

		public Task MoveUserToAnotherParticipationGroup(MoveUserToDifferentParticipationGroupRequest request)
		{
			throw new NotImplementedException();
		}

		/// <summary>
		/// Throws before touching any balance, so a credit adjustment sent here never takes effect.
		/// </summary>
		public Task AddUserBalanceAmount(AdjustUserCreditBalanceRequest request)
		{
			throw new NotImplementedException();
		}

		public Task AddExerciseToUserItem(AddExerciseToUserItemRequest request)
		{
			throw new NotImplementedException();
		}

		public Task DeleteTechnicalAssignment(Guid technicalAssignmentId)
		{
			throw new NotImplementedException();
		}

		public Task DeleteFlexibleAssignment(Guid flexibleAssignmentId)
		{
			throw new NotImplementedException();
		}

		public Task AddUserToFlexibleAssignmentList(Guid assignmentListId, string memberId, Guid organizationId)
		{
			throw new NotImplementedException();
		}

		public Task<GetTechnicalAssignmentListResponse> GetTechnicalAssignment(Guid id)
		{
			throw new NotImplementedException();
		}

		/// <summary>
		/// The nullable skip and take, the sort and the filter are never inspected. Null and
		/// concrete values lead to the same exception.
		/// </summary>
		public Task<GetFlexibleAssignmentListContract> GetFlexibleAssignment(Guid id, int? skip, int? take, string sort, string filter)
		{
			throw new NotImplementedException();
		}

		public Task<GetIntelligentAssignmentListContract> GetInteligentAssignment(Guid id)
		{
			throw new NotImplementedException();
		}

		public Task UpdateFlexibleAssignmentData(Guid id, GetFlexibleAssignmentListContract request)
		{
			throw new NotImplementedException();
		}

		public Task UpdateFlexibleAssignmentListExerciseCount(Guid exerciseItemId, int count)
		{
			throw new NotImplementedException();
		}

		public Task DeleteFlexibleAssignmentListExercise(Guid exerciseItemId)
		{
			throw new NotImplementedException();
		}

		public Task DeleteFlexibleAssignmentListUser(Guid userItemId)
		{
			throw new NotImplementedException();
		}

		public Task ApplyFlexibleLanesAssignmentList(Guid id)
		{
			throw new NotImplementedException();
		}

		public Task StopFlexibleLanesAssignmentList(Guid id)
		{
			throw new NotImplementedException();
		}






		public Task<GetAllTechnicalAssignmentListsDescriptionResponse> GetAllTechnicalAssignments()
		{
			throw new NotImplementedException();
		}

		public Task<GetAllFlexibleAssignmentListsDescriptionResponse> GetAllFlexibleAssignments()
		{
			throw new NotImplementedException();
		}

		public Task<GetConsumptionTypeResponse> GetAssignmentConsumptionType(Guid assignmentId)
		{
			throw new NotImplementedException();
		}

		/// <summary>
		/// Consumption throws before any ConsumptionResponse exists, so callers that branch on the
		/// response never reach that branch.
		/// </summary>
		public Task<ConsumptionResponse> ConsumeAssignment(Guid assignmentId)
		{
			throw new NotImplementedException();
		}

		public Task UpdateTechnicalAssignmentBaseData(Guid id, UpdateTechnicalAssignmentListNameRequest request)
		{
			throw new NotImplementedException();
		}

		public Task UpdateFlexibleAssignmentBaseData(Guid id, UpdateFlexibleAssignmentListNameRequest request)
		{
			throw new NotImplementedException();
		}

		public Task ImportTechnicalAssignment(ImportAssignmentListRequest request)
		{
			throw new NotImplementedException();
		}

		public Task<SingleItemResponse<GetUserExerciseHistoryResponse>> GetUserExerciseHistory(Guid userDbId)
		{
			throw new NotImplementedException();
		}

		/// <summary>
		/// Starting, stopping and suspending an active connection all throw. An exercise therefore
		/// can't be moved through these states here, whatever shot count or result data is passed.
		/// </summary>
		public Task StartActiveConnectionForExercise(string initialExerciseResultData, string activeConnectionDefinition)
		{
			throw new NotImplementedException();
		}

		public Task StopActiveConnectionForExercise(Guid exerciseId, int nrOfCompetitionShots, string finalExerciseResultData)
		{
			throw new NotImplementedException();
		}

		public Task SuspendActiveConnectionForExercise(Guid exerciseId, int nrOfCompetitionShots, string suspendedExerciseResultData)
		{
			throw new NotImplementedException();
		}


		public Task UpdateExerciseNameForExerciseId(Guid exerciseId, string exerciseName)
		{
			throw new NotImplementedException();
		}

		public Task UpdateExerciseCommentForExerciseId(Guid exerciseId, string comment)
		{
			throw new NotImplementedException();
		}

		/// <summary>
		/// Suspending by lane and later resuming with RunSuspendedExerciseOnLane both throw, so no
		/// exercise can be parked and restored through this class.
		/// </summary>
		public Task SuspendExercise(int lane)
		{
			throw new NotImplementedException();
		}

		public Task<SuspendedExercisesResponse> GetSuspendedExercises(GetSuspendedExercisesRequest request)
		{
			throw new NotImplementedException();
		}

		public Task RunSuspendedExerciseOnLane(int lane, Guid exerciseResultId)
		{
			throw new NotImplementedException();
		}

		public Task UpdateExerciseUserSpecificDataForExerciseId(Guid exerciseId, string userSpecificData)
		{
			throw new NotImplementedException();
		}

		public Task<RangeShotValidatorSettingsResponse> GetRangeShotValidatorSettings()
		{
			throw new NotImplementedException();
		}

		/// <summary>
		/// The cross-shot check throws instead of returning false. A caller deciding whether to
		/// claim a shot gets an exception, not a negative answer.
		/// </summary>
		public Task<bool> CheckDeclareCrossShotAsOwnShot(Guid shotId, int lane, DateTimeOffset timeStamp)
		{
			throw new NotImplementedException();
		}

		public Task RegisterCrossShot(Guid shotId, int lane, DateTimeOffset timeStamp)
		{
			throw new NotImplementedException();
		}

		public Task SpecialShotRedeclaredAsOwnShot(Guid shotId, int lane, bool wasCrossShot)
		{
			throw new NotImplementedException();
		}

		public Task<ActiveExerciseCollection> GetActiveExerciseCollection(GetActiveExerciseCollectionRequest request)
		{
			throw new NotImplementedException();
		}

		public Task<ActiveExerciseCollection> GetAllActiveExercises()
		{
			throw new NotImplementedException();
		}

		/// <summary>
		/// The Integration-prefixed members behave like their plain counterparts. For example,
		/// FlexibleAssignmentList_Integration_Create and CreateFlexibleAssignment take the same
		/// request type and both throw.
		/// </summary>
		public Task<GetUsersAssignmentsResponse> FlexibleAssignmentList_Integration_GetMemberAssignments(GetUserAssignmentsRequest request)
		{
			throw new NotImplementedException();
		}

		public Task<DeleteNotStartedExercisesResponse> FlexibleAssignmentList_Integration_DeleteNotStartedExercises(DeleteNotStartedExercisesRequest request)
		{
			throw new NotImplementedException();
		}

		public Task<Guid> FlexibleAssignmentList_Integration_Create(CreateFlexibleAssignmentListRequest request)
		{
			throw new NotImplementedException();
		}

		public Task<GetFlexibleAssignmentListContract> FlexibleAssignmentList_Integration_Get(Guid assignmentListId)
		{
			throw new NotImplementedException();
		}

		public Task FlexibleAssignmentList_Integration_AddExerciseToAssignmentList(AddExercisesToAssignmentListRequest request)
		{
			throw new NotImplementedException();
		}

		public Task FlexibleAssignmentList_Integration_AddExerciseToAssignmentListBatch(AddExercisesToAssignmentListBatchRequest request)
		{
			throw new NotImplementedException();
		}

		public Task<Guid> CreateCompetitionEvent(CompetitionEventContract request)
		{
			throw new NotImplementedException();
		}

		public Task UpdateCompetitionEvent(CompetitionEventContract request)
		{
			throw new NotImplementedException();
		}

		public Task DeleteCompetitionEvent(Guid eventId)
		{
			throw new NotImplementedException();
		}

		public Task<string> GetCompetitionEventData(Guid eventId)
		{
			throw new NotImplementedException();
		}

		/// <summary>
		/// The enum arguments are never inspected. Any combination of event level and state, even
		/// values outside the declared members, ends in the same exception.
		/// </summary>
		public Task<CompetitionEventListContract> GetCompetitionEventList(CompetitionEventLevelType eventType, CompetitionEventState eventState)
		{
			throw new NotImplementedException();
		}

		/// <summary>
		/// Reading the cleanup settings, saving them and starting a manual cleanup all throw, so no
		/// data is ever removed through this class.
		/// </summary>
		public Task<GetCleanupSettingsResponse> GetCleanupSettings()
		{
			throw new NotImplementedException();
		}

		public Task SaveCleanupSettings(SaveCleanupSettingRequest request)
		{
			throw new NotImplementedException();
		}

		public Task CleanupManual(CleanupRequest request)
		{
			throw new NotImplementedException();
		}

		/// <summary>
		/// Like every member after the lane query, this throws for any request, including null.
		/// </summary>
		public Task<GetFilteredExerciseResultDataResponse> GetFilteredExerciseResultData(GetFilteredExerciseResultDataRequest request)
		{
			throw new NotImplementedException();
		}
	}
}
