using System;
using System.Collections.Generic;
using Framework.Json.SystemText;
using Olympus.Common.Models.ViewModels;
using Olympus.Common.Models.ViewModels.DuelMatchup;
using Olympus.Common.Models.ViewModels.StartList;
using Olympus.Common.TypeDefinitions;
using System.Text.Json;

namespace Olympus.ComponentLibrary.Common.Models.SubEventResults.TeamDuelMatchupResult;

/// <summary>
/// Represents the result data of an athlete in a duel matchup.
/// </summary>
public class DuelAthleteResultData : AthleteDuelViewData
{
    /// <summary>
    /// The total rings scored by the athlete across all series.
    /// </summary>
    public decimal Total { get; set; }
}

/// <summary>
/// Represents the result data of a single duel matchup between two athletes.
/// </summary>
public class DuelMatchupResultData
{
    /// <summary>
    /// The DuelState of the duel, indicating its progression in the sub-event (e.g. not started, in progress, finished).
    /// </summary>
    public DuelState State { get; set; }

    /// <summary>
    /// The competition result data for Team 1.
    /// </summary>
    public DuelAthleteResultData AthleteTeam1 { get; set; }

    /// <summary>
    /// The competition result data for Team 2.
    /// </summary>
    public DuelAthleteResultData AthleteTeam2 { get; set; }

    /// <summary>
    /// The winner id of the duel. 0 represents a draw, 1 represents the winner is the first team and 2 represents the winner is the second team.
    /// </summary>
    public int Winner { get; set; }
}

/// <summary>
/// Represents the result data for a team duel matchup sub-event.
/// </summary>
public class TeamDuelMatchupSubEventResultData : SubEventResultData
{
    /// <summary>
    /// The name of Team1
    /// </summary>
    public string Team1Name { get; set; } = string.Empty;

    /// <summary>
    /// The name of Team2
    /// </summary>
    public string Team2Name { get; set; } = string.Empty;

    /// <summary>
    /// The total of Team1
    /// </summary>
    public decimal Team1Total { get; set; }

    /// <summary>
    /// The total of Team2
    /// </summary>
    public decimal Team2Total { get; set; }

    /// <summary>
    /// The total rings as a formatted string for Team1
    /// </summary>
    public string Team1TotalRingsString { get; set; } = string.Empty;

    /// <summary>
    /// The total rings as a formatted string for Team2
    /// </summary>
    public string Team2TotalRingsString { get; set; } = string.Empty;

    /// <summary>
    /// The total rings of Team1
    /// </summary>
    public decimal Team1TotalRings { get; set; }

    /// <summary>
    /// The total rings of Team2
    /// </summary>
    public decimal Team2TotalRings { get; set; }

    /// <summary>
    /// The total duel won as a formatted string (e.g. "3:1")
    /// </summary>
    public string Total { get; set; } = string.Empty;

    /// <summary>
    /// A list of all duel matchup results in this team duel sub-event.
    /// </summary>
    public List<DuelMatchupResultData> DuelMatchupResults { get; set; } = new();

    /// <summary>
    /// The number of series in this team duel sub-event.
    /// One team duel match will be composed of the series of all athletes.
    /// </summary>
    public int NumberOfSeries { get; set; } = 4;

    /// <summary>
    /// The number of shots per series in this team duel sub-event.
    /// </summary>
    public int NumberOfShotsPerSeries { get; set; } = 4;

    /// <summary>
    /// Retrieves the names of all supported artifact types as defined in the CompetitionEvent's ArtefactTypeConfiguration.
    /// </summary>
    public override List<string> GetSupportedArtifactTypes()
    {
        // These names must match the cases in GetArtifact exactly; listing a name without a
        // matching case makes GetArtifact throw NotSupportedException for it.
        return ["StartList.Individual", "RankList.TeamDuelMatchup"];
    }

    /// <summary>
    /// Generates a competition view data object for a specific artifact type. The model type and competition state are determined automatically.
    /// When the requested artifact isn't supported a NotSupportedException is thrown.
    /// </summary>
    /// <param name="artifactType">One of the possible artifact types as defined in the ArtefactTypeConfiguration</param>
    /// <returns>CompetitionViewData as the prepared view-data.</returns>
    public override CompetitionViewData GetArtifact(string artifactType)
    {
        // The match is exact and case-sensitive, and a null artifact type falls through to the
        // discard arm and throws NotSupportedException.
        var retValue = artifactType switch
        {
            "StartList.Individual" => GetStartListViewData(),
            "RankList.TeamDuelMatchup" => GetRankListViewData(),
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
        // Only header fields are copied; SubEventState is not set on the start list, unlike the
        // rank list.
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

        // Each duel adds two starters, team 1 first, so the start list keeps duel order rather
        // than lane order; three duels give six entries. Both athletes of every duel must be
        // non-null or this throws NullReferenceException.
        foreach (var duelMatchupResult in DuelMatchupResults)
        {
            // Starter takes the athlete's UserDataModel itself, not a copy built here, so the Team
            // assignment below also changes the athlete held in DuelMatchupResults.
            var starterAthelete1 = new StartListEntry
            {
                Lane = duelMatchupResult.AthleteTeam1.Lane.ToString(),
                Starter = duelMatchupResult.AthleteTeam1.UserDataModel
            };

            // The team name is taken from the sub-event, not from the athlete, so every team 1
            // athlete is shown under Team1Name.
            starterAthelete1.Starter.Team = Team1Name;

            startList.Starters.Add(starterAthelete1);

            // Same handling as athlete 1, but for the team 2 side.
            var starterAthelete2 = new StartListEntry
            {
                Lane = duelMatchupResult.AthleteTeam2.Lane.ToString(),
                Starter = duelMatchupResult.AthleteTeam2.UserDataModel,
            };
            starterAthelete2.Starter.Team = Team2Name;

            startList.Starters.Add(starterAthelete2);
        }

        // ArtefactType repeats the name from GetSupportedArtifactTypes so the display side can
        // match the artifact it asked for.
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
        var rankList = new TeamDuelMatchupRankListViewData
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

        rankList.Team1Name = Team1Name;
        rankList.Team2Name = Team2Name;

        // Team totals are written with the current culture's default decimal formatting; the ring
        // totals below use the preformatted strings instead.
        rankList.Team1TotalString = $"{Team1Total}";
        rankList.Team2TotalString = $"{Team2Total}";

        rankList.Team1TotalRingsString = Team1TotalRingsString;
        rankList.Team2TotalRingsString = Team2TotalRingsString;

        // Total already holds the duel score as text, for example "3:1", and is passed through
        // unchanged.
        rankList.TotalString = Total;

        // The cast is an upcast to the view data base type; the result-only Total property is
        // still on the object, so whether it shows up in the JSON depends on how the serializer
        // handles the runtime type.
        rankList.DuelMatchupDatas = DuelMatchupResults.ConvertAll<DuelMatchupViewData>((DuelMatchupResultData duelMatchupResult) => new()
        {
            AthleteTeam1 = (AthleteDuelViewData)duelMatchupResult.AthleteTeam1,
            AthleteTeam2 = (AthleteDuelViewData)duelMatchupResult.AthleteTeam2,
            State = duelMatchupResult.State,
            Winner = duelMatchupResult.Winner
        });

        // Captions are cumulative shot counts per series: 4 series of 4 shots give "4", "8", "12",
        // "16". With NumberOfSeries at 0 or below, no captions are added.
        for (int i = 1; i <= NumberOfSeries; i++)
        {
            rankList.SeriesCaptions.Add($"{NumberOfShotsPerSeries * i}");
        }

        var newViewData = new CompetitionViewData
        {
            ArtefactType = "RankList.TeamDuelMatchup",
            ModelType = "ModelType.RankList.SingleStage.TeamDuelMatchup",
            Data = JsonSerializer.Serialize(rankList, SystemTextOptions.Options)
        };

        return newViewData;
    }
}
