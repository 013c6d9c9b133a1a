using System.Text.Json;
using Framework.Json.SystemText;
using Olympus.Common.Models.ViewModels;
using Olympus.Common.Models.ViewModels.Generic;
using Olympus.Common.Models.ViewModels.MultiStage;
using Olympus.Common.Models.ViewModels.RundenWettkampf;
using Olympus.Common.Models.ViewModels.StartList;

namespace Olympus.ComponentLibrary.Common.Models.SubEventResults.MultiStageResult
{
	/// <summary>
	/// Definition of an individual stage within a multi-stage competition.
	/// </summary>
	public class StageDefinition
	{
		/// <summary>
		/// Gets or sets the descriptive name of the stage (e.g. "Qualification", "Final").
		/// </summary>
		public string Name { get; set; } = string.Empty;

		/// <summary>
		/// Gets or sets the short identifier of the stage, used in tabular layouts.
		/// </summary>
		public string ShortName { get; set; } = string.Empty;

		/// <summary>
		/// Number of series expected in this stage.
		/// </summary>
		public int NumberOfSeries { get; set; } = 4;

		/// <summary>
		/// Number of competition shots per series.
		/// </summary>
		public int NumberOfShotsPerSeries { get; set; } = 4;
	}

	/// <summary>
	/// Multi-stage sub event results; builds the start list and the individual, team and
	/// head-to-head team rank lists as serialized view data.
	/// </summary>
	public class MultiStageSubEventResultData
		: SubEventResultData
	{
		public List<AthleteMultiStageResultData> AthleteResults { get; set; } = [];
		public List<TeamMultiStageResult> TeamResults { get; set; } = [];
		public List<StageDefinition> StageDefinitions { get; set; } = [];

		/// <summary>
		/// Returns all artifact types supported by this implementation.
		/// </summary>
		public override List<string> GetSupportedArtifactTypes()
		{
			// These strings must match the cases in GetArtifact; adding a type here without a case
			// there makes GetArtifact throw.
			return new List<string>
			{
				"StartList.Individual",
				"RankList.Individual",
				"RankList.Team",
				"RankList.TeamRundenWettkampf"
			};
		}

		/// <summary>
		/// Gets the default (primary) artifact for the supported artifact type.
		/// </summary>
		public override CompetitionViewData GetArtifact(string artifactType)
		{
			// Unknown artifact types throw NotSupportedException instead of returning an empty
			// artifact.
			return artifactType switch
			{
				"StartList.Individual" => GetStartListViewData(),
				"RankList.Individual" => GetRankListViewData(),
				"RankList.Team" => GetTeamRankListViewData(),
				"RankList.TeamRundenWettkampf" => GetTeamRundenWettkampfRankListViewData(),
				_ => throw new NotSupportedException($"Artifact type '{artifactType}' is not supported."),
			};
		}

		/// <summary>
		/// Gets the start list view data for an individual sub event.
		/// </summary>
		/// <returns>The CompetitionViewData containing the start list data for the individual sub event.</returns>
		public override CompetitionViewData GetStartListViewData()
		{
			StartListViewData startListViewData =
				new()
				{
					Id = Id,
					Name = Name,
					SubTitle = SubTitle,
					StartTime = StartTime,
					Location = Location,
					LanguageIdentifier = LanguageIdentifier,
					TimeZone = TimeZone
				};

			// Starters are listed by ascending lane.
			startListViewData.Starters = [.. AthleteResults
				.OrderBy(a => a.Lane)
				.Select(a => new StartListEntry
				{
					Lane = a.Lane.ToString(),
					Starter = a.UserDataModel,
				})];

			return new CompetitionViewData
			{
				ArtefactType = "StartList.Individual",
				ModelType = "ModelType.StartList.Individual",
				Data = JsonSerializer.Serialize(
					startListViewData,
					SystemTextOptions.Options
				)
			};
		}

		/// <summary>
		/// Gets the rank list view data for an individual sub event.
		/// </summary>
		/// <returns>The CompetitionViewData containing the rank list data for the individual sub event.</returns>
		public override CompetitionViewData GetRankListViewData()
		{
			IndividualMultiStageRankListViewData rankListViewData =
				new()
				{
					Id = Id,
					SubEventState = SubEventState,
					Name = Name,
					SubTitle = SubTitle,
					StartTime = StartTime,
					Location = Location,
					LanguageIdentifier = LanguageIdentifier,
					TimeZone = TimeZone,
					AthleteViewDatas = AthleteResults.ConvertAll(a => a ?? new AthleteMultiStageViewData())
				};

			return new CompetitionViewData
			{
				ArtefactType = "RankList.Individual",
				ModelType = "ModelType.RankList.MultiStage.Individual",
				Data = JsonSerializer.Serialize(
					rankListViewData,
					SystemTextOptions.Options
				)
			};
		}

		/// <summary>
		/// Gets the rank list view data for a team sub event.
		/// </summary>
		/// <returns>The CompetitionViewData containing the rank list data for the team sub event.</returns>
		public override CompetitionViewData GetTeamRankListViewData()
		{
			TeamMultiStageRankListViewData teamRankListViewData =
				new()
				{
					Id = Id,
					SubEventState = SubEventState,
					Name = Name,
					SubTitle = SubTitle,
					StartTime = StartTime,
					Location = Location,
					LanguageIdentifier = LanguageIdentifier,
					TimeZone = TimeZone,
					TeamViewDatas = TeamResults.ConvertAll(t => new TeamMultiStageViewData
					{
						Rank = t.Rank,
						Name = t.Name,
						Total = t.TotalString,
						ExerciseState = t.ExerciseState,
						Remarks = t.Remarks,
						StageDatas = t.StageDatas.ToList(),
						Participants = t.Participants.ConvertAll(p => new TeamParticipantMultiStageViewData
						{
							IsPartOfTeamResult = p.IsPartOfTeamResult,
							AthleteResult = AthleteResults
								.FirstOrDefault(a => a.AssignmentId == p.AssignmentId) ?? new AthleteMultiStageViewData(),
						})
					})
				};

			return new CompetitionViewData
			{
				ArtefactType = "RankList.Team",
				ModelType = "ModelType.RankList.MultiStage.Team",
				Data = JsonSerializer.Serialize(
					teamRankListViewData,
					SystemTextOptions.Options
				),
			};
		}

		/// <summary>
		/// Gets the rank list view data for a TeamRundenWettkampf sub event.
		/// </summary>
		/// <returns>The CompetitionViewData containing the rank list data for the TeamRundenWettkampf sub event.</returns>
		public CompetitionViewData GetTeamRundenWettkampfRankListViewData()
		{
			// Requires at least two team results: index 0 is always the home team and index 1 the
			// guest team; fewer throws ArgumentOutOfRangeException, and any extra teams are
			// ignored.
			TeamMultiStageResult homeTeamData = TeamResults[0];
			TeamMultiStageResult guestTeamData = TeamResults[1];

			TeamRundenWettkampfRankListMultiStageViewData teamRundenWettkampfRankListViewData =
				new()
				{
					Id = Id,
					SubEventState = SubEventState,
					Name = Name,
					SubTitle = SubTitle,
					StartTime = StartTime,
					Location = Location,
					LanguageIdentifier = LanguageIdentifier,
					TimeZone = TimeZone,
					HomeTeamViewData = new()
					{
						Rank = homeTeamData.Rank,
						Name = homeTeamData.Name,
						Total = homeTeamData.TotalString,
						ExerciseState = homeTeamData.ExerciseState,
						Remarks = homeTeamData.Remarks,
						StageDatas = homeTeamData.StageDatas.ToList(),
						Participants = homeTeamData.Participants.ConvertAll(p => new TeamParticipantMultiStageViewData
						{
							IsPartOfTeamResult = p.IsPartOfTeamResult,
							AthleteResult = AthleteResults
								.FirstOrDefault(a => a.AssignmentId == p.AssignmentId) ?? new AthleteMultiStageViewData(),
						})
					},
					GuestTeamViewData = new()
					{
						Rank = guestTeamData.Rank,
						Name = guestTeamData.Name,
						Total = guestTeamData.TotalString,
						ExerciseState = guestTeamData.ExerciseState,
						Remarks = guestTeamData.Remarks,
						StageDatas = guestTeamData.StageDatas.ToList(),
						Participants = guestTeamData.Participants.ConvertAll(p => new TeamParticipantMultiStageViewData
						{
							IsPartOfTeamResult = p.IsPartOfTeamResult,
							AthleteResult = AthleteResults
								.FirstOrDefault(a => a.AssignmentId == p.AssignmentId) ?? new AthleteMultiStageViewData(),
						})
					}
				};

			return new CompetitionViewData
			{
				ArtefactType = "RankList.TeamRundenWettkampf",
				ModelType = "ModelType.RankList.MultiStage.TeamRundenWettkampf",
				Data = JsonSerializer.Serialize(
					teamRundenWettkampfRankListViewData,
					SystemTextOptions.Options
				)
			};
		}
	}
}
