/*
 * Builds single- and multi-stage sub-event results in memory and asks them for artefacts, then
 * reads each artefact's JSON Data back into the view-data type its ModelType names. Start lists,
 * individual and team rank lists and the home/guest list are checked, with team participants
 * joined to athlete results by AssignmentId. The later tests cover team aggregates, the channel
 * collection and cloning of connection descriptors, and the short descriptor of an event result.
 */
using System.Text.Json;
using Artemis.Common.DataModels;
using Artemis.Common.TypeDefinitions;
using Artemis.ComponentLibrary.Common.Models.ExerciseResults.FunctionalityInterfaces;
using Framework.Json.SystemText;
using Hephaistos.Common.ResultData;
using Olympus.Common.Models.ViewModels;
using Olympus.Common.Models.ViewModels.MultiStage;
using Olympus.Common.Models.ViewModels.RundenWettkampf;
using Olympus.Common.Models.ViewModels.SingleStage;
using Olympus.Common.Models.ViewModels.StartList;
using Olympus.Common.TypeDefinitions;
using Olympus.ComponentLibrary.Common.Models;
using Olympus.ComponentLibrary.Common.Models.CompetitionEventConfiguration;
using Olympus.ComponentLibrary.Common.Models.CompetitionEventLiveConnection;
using Olympus.ComponentLibrary.Common.Models.CompetitionEventResults;
using Olympus.ComponentLibrary.Common.Models.SubEventResults;
using Olympus.ComponentLibrary.Common.Models.SubEventResults.MultiStageResult;
using Olympus.ComponentLibrary.Common.Models.SubEventResults.SingleStageResult;
using Xunit;

namespace FsaDataRecorderStyx.Tests.Results;

public class CompetitionArtefactTests
{
    /// <summary>
    /// Reads an artefact's Data with the shared System.Text.Json options; the ! asserts the JSON is
    /// not null.
    /// </summary>
    private static T Data<T>(CompetitionViewData artefact) => JsonSerializer.Deserialize<T>(artefact.Data, SystemTextOptions.Options)!;

    /// <summary>
    /// Each athlete gets a new AssignmentId, the only link team participants have to the athlete
    /// results.
    /// </summary>
    private static AthleteSingleStageResultData Athlete(int lane, string name, string rank, string total) => new()
    {
        Lane = lane,
        Rank = rank,
        TotalString = total,
        AssignmentId = Guid.NewGuid(),
        UserDataModel = new UserDataModel { DisplayName = name },
    };

    private static SingleStageSubEventResultData SubEvent()
    {
        // Athletes are listed in rank order with lanes 7, 2 and 5, so a lane-ordered start list
        // differs from the stored order.
        var athletes = new List<AthleteSingleStageResultData>
        {
            Athlete(7, "Brun", "1", "392"),
            Athlete(2, "Keller", "2", "388"),
            Athlete(5, "Roth", "3", "371"),
        };
        return new SingleStageSubEventResultData
        {
            Name = "Round 3",
            Location = "Thun",
            SubEventState = SubEventState.InCompetition,
            AthleteResults = athletes,
            TeamResults =
            [
                new TeamSingleStageResult
                {
                    // The home team's participants are the first two athletes; the guest team has
                    // the third, marked as not part of the team result, and an AssignmentId that
                    // matches no athlete.
                    Name = "Home", Rank = "1", TotalString = "780",
                    Participants = [new ParticipantReference { AssignmentId = athletes[0].AssignmentId }, new ParticipantReference { AssignmentId = athletes[1].AssignmentId }],
                },
                new TeamSingleStageResult
                {
                    Name = "Guest", Rank = "2", TotalString = "371",
                    Participants = [new ParticipantReference { AssignmentId = athletes[2].AssignmentId, IsPartOfTeamResult = false }, new ParticipantReference { AssignmentId = Guid.NewGuid() }],
                },
            ],
        };
    }

    // A sub-event result, read back from its stored JSON, gives a start list by lane and a
    // rank list in stored order, each as an artefact with its model type.
    [Fact]
    public void Sub_event_result_gives_start_list_and_rank_list_artefacts()
    {
        // A round trip through the stored JSON; the cast shows the concrete sub-event type is
        // restored.
        var subEvent = (SingleStageSubEventResultData)ResultDataFactory.CreateResultDataFromString(ResultDataFactory.SerializeResultData(SubEvent()))!;

        var startList = subEvent.GetArtifact(CompetitionArtefactTypes.StartList.Individual);
        Assert.Equal((CompetitionArtefactTypes.StartList.Individual, CompetitionViewDataModelTypes.StartList.Individual), (startList.ArtefactType, startList.ModelType));
        var starters = Data<StartListViewData>(startList);
        Assert.Equal(("Round 3", "Thun", subEvent.Id), (starters.Name, starters.Location, starters.Id));
        // Starters come sorted by lane, 2, 5, 7, against the stored 7, 2, 5; lanes are strings in
        // the view data.
        Assert.Equal([("2", "Keller"), ("5", "Roth"), ("7", "Brun")], starters.Starters.Select(s => (s.Lane, s.Starter.DisplayName)));

        var rankList = subEvent.GetArtifact(CompetitionArtefactTypes.RankList.Individual);
        Assert.Equal(CompetitionViewDataModelTypes.RankList.SingleStage.Individual, rankList.ModelType);
        var ranks = Data<IndividualSingleStageRankListViewData>(rankList);
        Assert.Equal(SubEventState.InCompetition, ranks.SubEventState);
        // The rank list keeps the stored order, ranks 1 to 3, with each athlete's total string.
        Assert.Equal([("1", "Brun", "392"), ("2", "Keller", "388"), ("3", "Roth", "371")], ranks.AthleteViewDatas.Select(a => (a.Rank, a.UserDataModel!.DisplayName, a.TotalString)));
    }

    // Team lists find each participant's athlete result by assignment; the home/guest list needs
    // two teams; every supported type builds and an unknown one is refused.
    [Fact]
    public void Team_rank_lists_join_participants_to_athlete_results()
    {
        // Used without a JSON round trip, so its TeamResults list can be changed further down.
        var subEvent = SubEvent();

        var teams = Data<TeamSingleStageRankListViewData>(subEvent.GetArtifact(CompetitionArtefactTypes.RankList.Team)).TeamViewDatas;
        Assert.Equal([("Home", "780"), ("Guest", "371")], teams.Select(t => (t.Name, t.Total)));
        // The home team's two references resolve to the first and second athlete results.
        Assert.Equal(["Brun", "Keller"], teams[0].Participants.Select(p => p.AthleteResult!.UserDataModel!.DisplayName));
        Assert.False(teams[1].Participants[0].IsPartOfTeamResult);
        Assert.Equal("Roth", teams[1].Participants[0].AthleteResult!.UserDataModel!.DisplayName);
        // A reference that matches no athlete still gets an AthleteResult, but one without a
        // UserDataModel.
        Assert.Null(teams[1].Participants[1].AthleteResult!.UserDataModel);

        var duel = subEvent.GetArtifact(CompetitionArtefactTypes.RankList.TeamRundenWettkampf);
        Assert.Equal(CompetitionViewDataModelTypes.RankList.SingleStage.TeamRundenWettkampf, duel.ModelType);
        var duelData = Data<TeamRundenWettkampfRankListSingleStageViewData>(duel);
        // The first team is taken as home and the second as guest.
        Assert.Equal(("Home", "Guest"), (duelData.HomeTeamViewData.Name, duelData.GuestTeamViewData.Name));

        // Every type the sub-event reports as supported builds an artefact carrying that type.
        Assert.All(subEvent.GetSupportedArtifactTypes(), type => Assert.Equal(type, subEvent.GetArtifact(type).ArtefactType));
        // TeamDuelMatchup is refused by this sub-event with NotSupportedException.
        Assert.Throws<NotSupportedException>(() => subEvent.GetArtifact(CompetitionArtefactTypes.RankList.TeamDuelMatchup));
        subEvent.TeamResults.RemoveAt(1);
        var homeOnly = Data<TeamRundenWettkampfRankListSingleStageViewData>(subEvent.GetArtifact(CompetitionArtefactTypes.RankList.TeamRundenWettkampf));
        // With one team left the guest side is still present, its name the empty string.
        Assert.Equal(("Home", string.Empty), (homeOnly.HomeTeamViewData.Name, homeOnly.GuestTeamViewData.Name));
        // The plain base class builds no artefacts and throws NotImplementedException instead.
        Assert.Throws<NotImplementedException>(() => new SubEventResultData().GetArtifact(CompetitionArtefactTypes.RankList.Individual));
    }

    [Fact]
    public void Multi_stage_sub_event_lists_athletes_and_teams_with_their_stages()
    {
        // One athlete with a single prone stage; the team's only participant points at it.
        var athlete = new AthleteMultiStageResultData { Lane = 3, Rank = "1", AssignmentId = Guid.NewGuid(), StageDatas = [new StageViewData { StageName = "Prone", StageTotalString = "99" }] };
        var subEvent = new MultiStageSubEventResultData
        {
            AthleteResults = [athlete],
            TeamResults = [new TeamMultiStageResult { Name = "Club", StageDatas = [new StageViewData { StageName = "Prone" }], Participants = [new ParticipantReference { AssignmentId = athlete.AssignmentId }] }],
        };

        var ranks = subEvent.GetArtifact(CompetitionArtefactTypes.RankList.Individual);
        Assert.Equal(CompetitionViewDataModelTypes.RankList.MultiStage.Individual, ranks.ModelType);
        // The athlete's stage totals come through to the multi-stage rank list.
        Assert.Equal("99", Data<IndividualMultiStageRankListViewData>(ranks).AthleteViewDatas.Single().StageDatas.Single().StageTotalString);

        var teams = subEvent.GetArtifact(CompetitionArtefactTypes.RankList.Team);
        Assert.Equal(CompetitionViewDataModelTypes.RankList.MultiStage.Team, teams.ModelType);
        var team = Data<TeamMultiStageRankListViewData>(teams).TeamViewDatas.Single();
        // The team participant resolves to the athlete on lane 3.
        Assert.Equal(("Club", "Prone", 3), (team.Name, team.StageDatas.Single().StageName, team.Participants.Single().AthleteResult!.Lane));
    }

    // Team aggregates for single- and multi-stage competitions.
    [Fact]
    public void Team_aggregates_sum_series_and_follow_progress()
    {
        var single = new TeamSingleStageResult
        {
            Total = 380m,
            NrOfCompetitionShots = 40,
            SeriesTotals = [new SeriesTotal(), new SeriesTotal()],
            SeriesTotalValues = [190m, 190m],
        };
        // The average is Total over competition shots: 380 / 40 = 9.5.
        Assert.Equal(9.5m, single.GetPrimaryAverage());
        Assert.Equal(2, single.GetTotalNumberOfSeries());
        var series = single.GetSeriesPrimaryTotals();
        series.Add(1m);
        // GetSeriesPrimaryTotals returns a list separate from SeriesTotalValues: adding 1 to it
        // leaves the two stored values.
        Assert.Equal([190m, 190m], single.SeriesTotalValues);
        Assert.Equal(ExerciseResultProgressState.Intermediate, single.GetProgressState());
        // No exercise state was set, so it stays NoExercise.
        Assert.Equal(ExerciseState.NoExercise, single.GetExerciseState());

        var multi = new TeamMultiStageResult
        {
            Total = 0m,
            StageDatas = [new StageViewData { SeriesTotals = [new(), new()] }, new StageViewData { SeriesTotals = [new()] }],
            SeriesTotalValues = [[95m, 96m], [97m]],
            ExerciseState = ExerciseState.IsFinished,
        };
        // With a total of 0 and no shot count set, the average is 0 rather than an error.
        Assert.Equal(0m, multi.GetPrimaryAverage());
        // Series are counted over all stages: two in the first plus one in the second gives 3.
        Assert.Equal(3, multi.GetTotalNumberOfSeries());
        // The per-stage values are flattened in stage order.
        Assert.Equal([95m, 96m, 97m], multi.GetSeriesPrimaryTotals());
        Assert.Equal(ExerciseResultProgressState.Finished, multi.GetProgressState());
        // A team with nothing set has not started.
        Assert.Equal(ExerciseResultProgressState.NotYetStarted, new TeamMultiStageResult().GetProgressState());
        Assert.Equal("Club", new TeamMultiStageResult { Name = "Club" }.GetSortName());
    }

    // Connection descriptors collect the channels of all sub-events; a clone is separate.
    [Fact]
    public void Connection_descriptors_collect_channels_and_events_describe_themselves()
    {
        var final = new CompetitionEventConnectionDescriptor
        {
            Name = "Final",
            AvailableResultChannels = [new EventDataLinkDescription { Path = "final/result" }],
            AvailableViewDataChannels = [new EventDataLinkDescription { Path = "final/ranklist", DataTopic = "ranklist" }],
        };
        var competition = new CompetitionEventConnectionDescriptor
        {
            Name = "League",
            AvailableResultChannels = [new EventDataLinkDescription { Path = "league/result" }],
            SubEvents = [new CompetitionEventConnectionDescriptor { Name = "Qualification", SubEvents = [final] }],
        };

        // The league's own result channel comes first, then the one of the final, reached through
        // a qualification that has none.
        Assert.Equal(["league/result", "final/result"], competition.GetAllResultChannels().Select(c => c.Path));
        // Only the final offers a view channel.
        Assert.Equal(["final/ranklist"], competition.GetAllViewChannels().Select(c => c.Path));

        // The clone is deep: changing a nested channel path in it leaves the original's path as it
        // was.
        var clone = competition.Clone();
        clone.SubEvents[0].SubEvents[0].AvailableResultChannels[0].Path = "changed";
        Assert.Equal("final/result", final.AvailableResultChannels[0].Path);

        var round = new RundenWettkampfCompetitionEventResult
        {
            EventType = "RundenWettkampf",
            State = EventState.SubEventRunning,
            Configuration = new RundenWettkampfCompetitionEventConfiguration { EventName = "Round 3", Location = "Thun" },
        };
        // The descriptor takes name and location from the configuration and gives the state as its
        // enum name.
        var descriptor = round.GetSimpleDescriptor();
        Assert.Equal((round.Id, "Round 3", "RundenWettkampf", "SubEventRunning", "Thun"),
            (descriptor.EventId, descriptor.EventName, descriptor.EventType, descriptor.EventState, descriptor.Location));
    }
}
