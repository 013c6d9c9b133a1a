using System;
using System.Collections.Generic;
using Framework.Json.SystemText;
using Olympus.Common.Models.ViewModels.RundenWettkampf;
using Olympus.Common.Models.ViewModels.SingleStage;
using Olympus.Common.Models.ViewModels.StartList;
using Olympus.Common.Models.ViewModels;
using System.Linq;
using System.Text.Json;
using Olympus.ComponentLibrary.Common.Models.RankingData;

namespace Olympus.ComponentLibrary.Common.Models.SubEventResults.SingleStageResult;

/// <summary>
/// Represents the result data for an athlete in a single-stage sub-event.
/// </summary>
public class AthleteSingleStageResultData : AthleteSingleStageViewData
{
    /// <summary>
    /// The total result of the athlete.
    /// </summary>
    public decimal Total { get; set; }

    /// <summary>
    /// The rank code data for the athlete.
    /// </summary>
    public RankCodeData RankCodeData { get; set; } = new RankCodeData();

    /// <summary>
    /// The series total values for the athlete.
    /// </summary>
    public List<decimal> SeriesTotalValues { get; set; } = [];
}

/// <summary>
/// Represents the result data for a single-stage sub-event.
/// </summary>
public class SingleStageSubEventResultData : SubEventResultData
{
    /// <summary>
    /// A list of all starter results in this single-stage sub-event.
    /// </summary>
    public List<AthleteSingleStageResultData> AthleteResults { get; set; } = new();

    /// <summary>
    /// A list of all team results in this single-stage sub-event.
    /// </summary>
    public List<TeamSingleStageResult> TeamResults { get; set; } = new();

    /// <summary>
    /// The number of series in this single-stage sub-event.
    /// </summary>
    public int NumberOfSeries { get; set; } = 4;

    /// <summary>
    /// The number of shots per series in this single-stage sub-event.
    /// </summary>
    public int NumberOfShotsPerSeries { get; set; } = 4;

    /// <summary>
    /// Retrieves the names of all supported artifact types as defined in the CompetitionEvent's ArtefactTypeConfiguration.
    /// </summary>
    public override List<string> GetSupportedArtifactTypes()
    {
        // Each name here needs a matching case in GetArtifact. "RankList.TeamRundenWettkampf"
        // shows an empty team block for a team not yet entered.
        return
        [
            "StartList.Individual",
            "RankList.Individual",
            "RankList.Team",
            "RankList.TeamRundenWettkampf",
        ];
    }

    /// <summary>
    /// Generates a competition view data object for a specific artifact type. The model type and competition state are determined automatically.
    /// When the requested artifact isn't supported a NotSupportedException is thrown.
    /// </summary>
    /// <param name="artifactType">One of the possible artifact types as defined in the ArtefactTypeConfiguration</param>
    /// <returns>CompetitionViewData as the prepared view-data.</returns>
    public override CompetitionViewData GetArtifact(string artifactType)
    {
        // Exact, case-sensitive match; unknown or null names throw NotSupportedException.
        var retValue = artifactType switch
        {
            "StartList.Individual" => GetStartListViewData(),
            "RankList.Individual" => GetRankListViewData(),
            "RankList.Team" => GetTeamRankListViewData(),
            "RankList.TeamRundenWettkampf" => GetTeamRundenWettkampfRankListViewData(),
            _ => throw new NotSupportedException($"Artifact type '{artifactType}' is not supported.")
        };

        return retValue;
    }

    /// <summary>
    /// Delivers a competition view data for the 'Sports Event Startlist'  packed in a view data artefact viewdata including viewdata-type
    /// and competition state, which are determined automatically.
    /// </summary>
    /// <returns>CompetitionViewData</returns>
    public override CompetitionViewData GetStartListViewData()
    {
        var startList = new StartListViewData
        {
            Id = Id,
            Name = Name,
            SubTitle = SubTitle,
            StartTime = StartTime,
            Location = Location,
            LanguageIdentifier = LanguageIdentifier,
            TimeZone = TimeZone
        };

        // Starters are sorted by lane, unlike the rank list, which keeps the stored order of
        // AthleteResults. OrderBy is stable, so athletes sharing a lane keep their stored order.
        startList.Starters = AthleteResults
            .OrderBy(a => a.Lane)
            .Select(a => new StartListEntry
            {
                Lane = a.Lane.ToString(),
                Starter = a.UserDataModel
            })
            .ToList();

        var newViewData = new CompetitionViewData
        {
            ArtefactType = "StartList.Individual",
            ModelType = "ModelType.StartList.Individual",
            Data = JsonSerializer.Serialize(startList, SystemTextOptions.Options)
        };

        return newViewData;
    }

    /// <summary>
    /// Delivers a competition view data for the 'Sports Event Result List'    packed in a view data artefact viewdata including viewdata-type
    /// and competition state, which are determined automatically.
    /// </summary>
    /// <returns>CompetitionViewData</returns>
    public override CompetitionViewData GetRankListViewData()
    {
        var rankList = new IndividualSingleStageRankListViewData
        {
            Id = Id,
            SubEventState = SubEventState,
            Name = Name,
            SubTitle = SubTitle,
            StartTime = StartTime,
            Location = Location,
            LanguageIdentifier = LanguageIdentifier,
            TimeZone = TimeZone
        };

        // Null athlete entries become empty view data, so the rank list keeps one row per stored
        // entry and never serializes a null.
        rankList.AthleteViewDatas = AthleteResults.ConvertAll<AthleteSingleStageViewData>(
            (AthleteSingleStageResultData a) => a ?? new AthleteSingleStageViewData());

        var newViewData = new CompetitionViewData
        {
            ArtefactType = "RankList.Individual",
            ModelType = "ModelType.RankList.SingleStage.Individual",
            Data = JsonSerializer.Serialize(rankList, SystemTextOptions.Options)
        };

        return newViewData;
    }

    /// <summary>
    /// Delivers a competition view data for the 'Team Sports Event Result List'   packed in a view data artefact viewdata including viewdata-type
    /// and competition state, which are determined automatically.
    /// </summary>
    /// <returns>CompetitionViewData</returns>
    public override CompetitionViewData GetTeamRankListViewData()
    {
        var rankList = new TeamSingleStageRankListViewData
        {
            Id = Id,
            SubEventState = SubEventState,
            Name = Name,
            SubTitle = SubTitle,
            StartTime = StartTime,
            Location = Location,
            LanguageIdentifier = LanguageIdentifier,
            TimeZone = TimeZone
        };

        // Team order and rank come from TeamResults as stored; nothing is sorted here.
        rankList.TeamViewDatas = TeamResults.ConvertAll<TeamSingleStageViewData>(
            (TeamSingleStageResult t) => new()
            {
                Rank = t.Rank,
                Name = t.Name,
                Total = t.TotalString,
                ExerciseState = t.ExerciseState,
                Remarks = t.Remarks,
                SeriesTotals = [.. t.SeriesTotals],
                Participants = t.Participants.ConvertAll<TeamParticipantSingleStageViewData>(
                    (ParticipantReference p) => new()
                    {
                        IsPartOfTeamResult = p.IsPartOfTeamResult,
                        AthleteResult = AthleteResults.FirstOrDefault(a => a.AssignmentId == p.AssignmentId) ?? new AthleteSingleStageViewData()
                    })
            });

        var newViewData = new CompetitionViewData
        {
            ArtefactType = "RankList.Team",
            ModelType = "ModelType.RankList.SingleStage.Team",
            Data = JsonSerializer.Serialize(rankList, SystemTextOptions.Options)
        };

        return newViewData;
    }

    /// <summary>
    /// Delivers a competition view data for the 'TeamSingleStage Event Result List'    packed in a view data artefact viewdata including viewdata-type
    /// and competition state, which are determined automatically.
    /// </summary>
    /// <returns>CompetitionViewData</returns>
    public CompetitionViewData GetTeamRundenWettkampfRankListViewData()
    {
        // The first team result is always treated as the home team and the second as the guest
        // team. A missing entry gives an empty team, and any extra teams are ignored.
        var (homeTeam, guestTeam) = (TeamResults.ElementAtOrDefault(0) ?? new(), TeamResults.ElementAtOrDefault(1) ?? new());

        // Both team blocks use the same mapping as GetTeamRankListViewData, so a change to one
        // mapping should be made in all three places.
        var rankList = new TeamRundenWettkampfRankListSingleStageViewData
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
                Rank = homeTeam.Rank,
                Name = homeTeam.Name,
                Total = homeTeam.TotalString,
                ExerciseState = homeTeam.ExerciseState,
                Remarks = homeTeam.Remarks,
                SeriesTotals = [.. homeTeam.SeriesTotals],
                Participants = homeTeam.Participants.ConvertAll<TeamParticipantSingleStageViewData>(
                    (ParticipantReference p) => new()
                    {
                        IsPartOfTeamResult = p.IsPartOfTeamResult,
                        AthleteResult = AthleteResults.FirstOrDefault(a => a.AssignmentId == p.AssignmentId)
                        ?? new AthleteSingleStageViewData()
                    })
            },
            GuestTeamViewData = new()
            {
                Rank = guestTeam.Rank,
                Name = guestTeam.Name,
                Total = guestTeam.TotalString,
                ExerciseState = guestTeam.ExerciseState,
                Remarks = guestTeam.Remarks,
                SeriesTotals = [.. guestTeam.SeriesTotals],
                Participants = guestTeam.Participants.ConvertAll<TeamParticipantSingleStageViewData>(
                    (ParticipantReference p) => new()
                    {
                        IsPartOfTeamResult = p.IsPartOfTeamResult,
                        AthleteResult = AthleteResults.FirstOrDefault(a => a.AssignmentId == p.AssignmentId)
                        ?? new AthleteSingleStageViewData()
                    })
            }
        };

        var newViewData = new CompetitionViewData
        {
            ArtefactType = "RankList.TeamRundenWettkampf",
            ModelType = "ModelType.RankList.SingleStage.TeamRundenWettkampf",
            Data = JsonSerializer.Serialize(rankList, SystemTextOptions.Options)
        };

        return newViewData;
    }
}
