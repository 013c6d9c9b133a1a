/*
 * Builds single-stage, multi-stage and practice-group exercise results by hand and checks the view
 * data built from them, their tab-separated list line and readable text, the progress state, the
 * column marks added to print lines, and reading the result JSON back. Translations come from an
 * I18nFiles instance made for each test and disposed with it; the collection attribute keeps these
 * tests from running at the same time as others in the working-directory collection.
 */
using Artemis.Common.DataModels;
using Artemis.Common.ShotAnalytics.Models;
using Artemis.Common.TypeDefinitions;
using Artemis.ComponentLibrary.Common.Models;
using Artemis.ComponentLibrary.Common.Models.ExerciseResults;
using Artemis.ComponentLibrary.Common.Models.ExerciseResults.FunctionalityInterfaces;
using Artemis.ComponentLibrary.Common.Models.ExerciseResults.IssfMultiStage;
using Artemis.ComponentLibrary.Common.Models.ExerciseResults.IssfSingleStage;
using Artemis.ComponentLibrary.Common.Models.ExerciseResults.ShootPracticeGroup;
using Artemis.ComponentLibrary.Common.Models.ParameterResults;
using FsaDataRecorderStyx.Tests.TelvedorCommon;
using Hephaistos.Common.Exceptions;
using Hephaistos.Common.ResultData;
using Xunit;

namespace FsaDataRecorderStyx.Tests.Results;

[Collection(WorkingDirectoryCollection.Name)]
public class ExerciseResultTests : IDisposable
{
    /// <summary>
    /// xUnit creates the class once per test, so every test gets its own translation files, which
    /// Dispose releases.
    /// </summary>
    private readonly I18nFiles _i18n = new();

    public void Dispose() => _i18n.Dispose();

    /// <summary>
    /// A shot with one tenth-format score of maximum 10.9; RecalcScoreValue fills Scores from it,
    /// which is where strings such as "10.2" in the view come from. Y is always -0.002 m and x
    /// defaults to 0.001 m.
    /// </summary>
    internal static ArtemisShot Shot(int number, decimal value, double xInM = 0.001, FireKindEnum fireKind = FireKindEnum.ShotByShot)
    {
        var shot = new ArtemisShot
        {
            ShotNumber = number,
            FireKind = fireKind,
            XCoordinateInM = xInM,
            YCoordinateInM = -0.002,
            Scores = [string.Empty],
            ScoreObjects = [new Score { Value = value, ScoreFormat = ScoreFormatEnum.TenthScore, MaximumScore = 10.9m }],
        };
        shot.RecalcScoreValue();
        return shot;
    }

    /// <summary>
    /// These values fill the firing point, id, name and nation columns of the list line.
    /// </summary>
    private static void SetShooter(ExerciseResultData result)
    {
        result.FiringPoint = 4;
        result.UserSessionInformation.UserData.UserDisplayId = "1017";
        result.UserSessionInformation.UserData.DisplayName = "Muster Anna";
        result.UserSessionInformation.UserData.DisplayNation = "SUI";
    }

    private static SingleStageExerciseResultData SingleStage()
    {
        // Totals and their strings are set directly rather than computed from the shots: 10.2 +
        // 9.8 is stored as 20.0.
        var result = new SingleStageExerciseResultData
        {
            ExerciseName = "Air rifle 20",
            CurrentExerciseState = ExerciseState.InCompetition,
            SightingShots = [new SightingGroupData { Shots = [Shot(1, 9.1m, fireKind: FireKindEnum.Sighters)] }],
            CompetitionGroups = [new GroupData { Shots = [Shot(1, 10.2m), Shot(2, 9.8m)] }],
            GroupTotals = [[20.0m, 20.0m]],
            GroupTotalStrings = [["20", "20.0"]],
            Totals = [20.0m],
            TotalStrings = ["20.0"],
            TotalString = "20.0",
            NrOfCompetitionShots = 2,
        };
        // The last shot is the second competition shot, which the view shows as selected shot 9.8.
        result.LastShot = result.CompetitionGroups[0].Shots[1];
        SetShooter(result);
        return result;
    }

    private static MultiStageExerciseResultData MultiStage(ExerciseState state)
    {
        var kneeling = new StageResultData
        {
            StageName = "Kneeling",
            StageState = ExerciseState.IsFinished,
            SightingShots = [new SightingGroupData()],
            CompetitionGroups = [new GroupData { Shots = [Shot(1, 10.0m)] }],
            GroupTotals = [[98m]],
            GroupTotalStrings = [["98", "98.7"]],
            StageTotals = [98m],
            StageTotalStrings = ["98"],
        };
        // Prone takes the given state while kneeling stays finished.
        var prone = new StageResultData
        {
            StageName = "Prone",
            StageState = state,
            SightingShots = [new SightingGroupData { Shots = [Shot(1, 8.5m, fireKind: FireKindEnum.Sighters)] }],
            CompetitionGroups = [new GroupData { Shots = [Shot(1, 10.4m), Shot(2, 9.6m)] }],
            GroupTotals = [[97m], [20m]],
            GroupTotalStrings = [["97", "97.9"], ["20", "20.0"]],
            StageTotals = [117m],
            StageTotalStrings = ["117"],
        };
        // CurrentStageIndex 1 makes prone, the second stage, current.
        var result = new MultiStageExerciseResultData
        {
            ExerciseName = "3 positions",
            CurrentExerciseState = state,
            StageResults = [kneeling, prone],
            CurrentStageIndex = 1,
            Totals = [215m],
            TotalStrings = ["215", "216.6"],
            TotalString = "215",
            NrOfCompetitionShots = 20,
        };
        result.LastShot = prone.CompetitionGroups[0].Shots[1];
        SetShooter(result);
        return result;
    }

    // A single-stage and a multi-stage result become view data and readable lines.
    [Fact]
    public void Single_and_multi_stage_results_become_view_data_and_readable_lines()
    {
        var single = SingleStage();
        var view = single.GetExerciseViewData(_i18n.Translation);

        Assert.False(view.IsSighting);
        Assert.Equal(ExerciseState.InCompetition, view.ExerciseState);
        Assert.Equal(["10.2", "9.8"], view.ShotsInGroup.Select(s => s.Scores[0]));
        Assert.Equal(0, view.CurrentGroupIndex);
        Assert.Equal("9.8", view.SelectedShot.Scores[0]);
        Assert.Equal("20.0", view.DisplayTotalString);
        // The line starts with an empty rank column, then firing point, id, name, nation, group
        // totals joined by "/", total, average and state; 10.0 is the total 20.0 over 2
        // competition shots.
        Assert.Equal("\t4\t1017\tMuster Anna\tSUI\t20/20.0\t20.0\t10.0\tInCompetition",
            single.FormatAsSingleLineListStringWithoutRank());
        Assert.Contains("GroupTotals: 20/20.0 ", single.FormatAsReadableString());
        // Shot 2 prints its score and its coordinates in millimetres: x 0.001 m as 1.00, y -0.002
        // m as -2.00.
        Assert.Contains("2P 9.8 x=   1.00\ty=  -2.00", single.FormatAsReadableString());

        var multi = MultiStage(ExerciseState.InCompetition);
        var multiView = multi.GetExerciseViewData(_i18n.Translation);

        Assert.Equal("Prone", multiView.PracticeName);
        // The current practice is the current stage, prone at index 1.
        Assert.Equal(1, multiView.CurrentPracticeIndex);
        // One total per stage, taken from the stage total strings.
        Assert.Equal([["98"], ["117"]], multiView.PracticeTotals);
        Assert.Equal(["10.4", "9.6"], multiView.ShotsInGroup.Select(s => s.Scores[0]));
        // Multi-stage lines put the kneeling stage total, prone's group totals and stage total
        // before the overall 215; 10.75 is 215 over 20 competition shots.
        Assert.Equal("\t4\t1017\tMuster Anna\tSUI\t98\t97/97.9\t20/20.0\t117\t215\t10.75\tInCompetition",
            multi.FormatAsSingleLineListStringWithoutRank());
        var readable = multi.FormatAsReadableString();
        Assert.Contains("Kneeling: \t98\t98" + Environment.NewLine, readable);
        Assert.Contains("GroupTotals:\t97/97.9\t20/20.0" + Environment.NewLine, readable);
        Assert.Contains("StageTotal: 117", readable);
    }

    // In sighting the last sighting group is shown, single or multi stage; it is not a competition group.
    [Fact]
    public void Single_and_multi_stage_in_sighting_show_the_sighting_group()
    {
        var multi = MultiStage(ExerciseState.InSighting);

        var view = multi.GetExerciseViewData(_i18n.Translation);

        Assert.True(view.IsSighting);
        // Prone's sighting group is shown with its one 8.5 shot instead of the competition shots.
        Assert.Equal(["8.5"], view.ShotsInGroup.Select(s => s.Scores[0]));
        // A sighting group has no competition group index, so -1.
        Assert.Equal(-1, view.CurrentGroupIndex);
        Assert.Contains("CurrentShots: " + Environment.NewLine + "\t1 8.5 ", multi.FormatAsReadableString());

        var single = SingleStage();
        // Only the state is switched; the same sighting and competition shots as above remain.
        single.CurrentExerciseState = ExerciseState.InSighting;
        var singleView = single.GetExerciseViewData(_i18n.Translation);

        Assert.True(singleView.IsSighting);
        Assert.Equal(["9.1"], singleView.ShotsInGroup.Select(s => s.Scores[0]));
        Assert.Equal(-1, singleView.CurrentGroupIndex);
        Assert.Contains("CurrentShots: " + Environment.NewLine + "\t1 9.1 ", single.FormatAsReadableString());

        // A result just set up, with no totals yet, already gives view data.
        Assert.Equal(string.Empty, new MultiStageExerciseResultData { StageResults = [new StageResultData()] }.GetExerciseViewData(_i18n.Translation).ShootTotalWithoutInnerten);
        // A bare single-stage result, like the stage without totals above, gives the empty string
        // instead of failing.
        Assert.Equal(string.Empty, new SingleStageExerciseResultData().GetExerciseViewData(_i18n.Translation).ShootTotalWithoutInnerten);
    }

    // Deferred groups show the shots up to ShowIndex; the hidden ones become dummy shots and are
    // taken off the totals shown, while the result's own totals stay as stored.
    [Fact]
    public void Deferred_group_hides_shots_and_their_scores_from_the_view_only()
    {
        // The deferred group shows shots up to index 0, so of 9.5 and 10.1 only the first is
        // visible.
        var group = new GroupResultData
        {
            FireKind = FireKindEnum.Deferred,
            ShowIndex = 0,
            Shots = [Shot(1, 9.5m), Shot(2, 10.1m)],
            Totals = [19.6m],
            DisplayTotalStrings = ["19.6"],
            ParameterResults = [new ParameterResultExtremeSpread { DistanceInM = 0.0123, NrOfShots = 2 }],
        };
        // The practice holds a sighting group first and the deferred group second; the result's
        // own totals still count both shots.
        var result = new ShootPracticeGroupExerciseResultData
        {
            CurrentExerciseState = ExerciseState.InCompetition,
            Totals = [19.6m],
            DisplayTotalStrings = ["19.6"],
            TotalString = "19.6",
            Practices =
            [
                new PracticeResultData
                {
                    PracticeName = "Practice 1",
                    Groups = [new GroupResultData { FireKind = FireKindEnum.Sighters, DisplayTotalStrings = ["8.0"] }, group],
                    Totals = [19.6m],
                    DisplayTotalStrings = ["19.6"],
                },
            ],
            ParameterResults = [new ParameterResultGeneric { Title = "i18n.Generic.Wind", Value = "3 m/s" }],
        };

        var view = result.GetExerciseViewData(_i18n.Translation);

        Assert.False(view.IsSighting);
        // The hidden shot is replaced by a dummy shown as "-".
        Assert.Equal(["9.5", "-"], view.ShotsInGroup.Select(s => s.Scores[0]));
        Assert.Equal([["9.5"]], view.GroupTotals);
        Assert.Equal([["9.5"]], view.PracticeTotals);
        Assert.Equal(["9.5"], view.ShootTotal);
        // Every shown total becomes 19.6 - 10.1 = 9.5, from group up to result.
        Assert.Equal("9.5", view.DisplayTotalString);
        // The extreme spread of 0.0123 m is shown as 12.30 mm, with the shot count in brackets.
        Assert.Equal(["ES [mm]: 12.30 (Schuss 2)"], view.TargetsViewData[0].ParameterResultStrings);
        // The generic parameter's title is translated before its value.
        Assert.Equal(["Wind : 3 m/s"], view.ParameterResultStrings);

        // The stored strings of group, practice and result still read 19.6.
        Assert.Equal(["19.6"], group.DisplayTotalStrings);
        Assert.Equal(["19.6"], result.Practices[0].DisplayTotalStrings);
        Assert.Equal(["19.6"], result.DisplayTotalStrings);
    }

    [Fact]
    public void Progress_state_follows_shots_and_the_finished_state()
    {
        var result = new ExerciseResultData();
        // A fresh result has no exercise and has not started.
        Assert.Equal(ExerciseState.NoExercise, result.GetExerciseState());
        Assert.Equal(ExerciseResultProgressState.NotYetStarted, result.GetProgressState());

        result.NrOfCompetitionShots = 3;
        // Three competition shots make the progress intermediate.
        Assert.Equal(ExerciseResultProgressState.Intermediate, result.GetProgressState());

        result.CurrentExerciseState = ExerciseState.IsFinished;
        result.NrOfCompetitionShots = 0;
        // The finished state gives Finished even with no shots.
        Assert.Equal(ExerciseResultProgressState.Finished, result.GetProgressState());
    }

    // Print lines get the column mark " C", appended to short lines and written over the
    // column end of long ones.
    [Fact]
    public void Print_stream_lines_are_marked_for_their_column()
    {
        var nl = Environment.NewLine;
        // Three lines: a short one, an empty one and one of 16 characters.
        var result = new ExerciseResultData { PrintStreamData = "Total 9" + nl + nl + "0123456789ABCDEF" };

        // Left with width 18: the mark " C" is appended to "Total 9", the empty line stays as it
        // is, and in the long line the mark overwrites characters 8 and 9, ending the left column
        // at 9 characters while the rest of the line is kept.
        Assert.Equal(["Total 9 C" + nl, nl, "0123456 C9ABCDEF" + nl],
            result.GetPrintStreamDataCopy(new PrintStreamFormatterConfiguration { ColumnFormat = ColumnFormatType.Left, PrintWidth = 18 }));
        // Right with the same width appends the mark to the long line too, giving 18 characters.
        Assert.Equal(["Total 9 C" + nl, nl, "0123456789ABCDEF C" + nl],
            result.GetPrintStreamDataCopy(new PrintStreamFormatterConfiguration { ColumnFormat = ColumnFormatType.Right, PrintWidth = 18 }));
        // Standard with width 16 writes the mark over the last two characters of the 16-character
        // line.
        Assert.Equal(["Total 9 C" + nl, nl, "0123456789ABCD C" + nl],
            result.GetPrintStreamDataCopy(new PrintStreamFormatterConfiguration { ColumnFormat = ColumnFormatType.Standard, PrintWidth = 16 }));
        // LeftAndRight appends the mark to the 8-character line and writes it over the last two
        // characters of the 9-character one.
        Assert.Equal(["Total 98 C" + nl, "1234567 C" + nl],
            new ExerciseResultData { PrintStreamData = "Total 98" + nl + "123456789" }
                .GetPrintStreamDataCopy(new PrintStreamFormatterConfiguration { ColumnFormat = ColumnFormatType.LeftAndRight, PrintWidth = 18 }));
        // NoPrinting gives no lines at all.
        Assert.Empty(result.GetPrintStreamDataCopy(new PrintStreamFormatterConfiguration { ColumnFormat = ColumnFormatType.NoPrinting }));
        // A line one character shorter than its column or the print width ends in the mark too.
        Assert.Equal(["1234567 C" + nl], new ExerciseResultData { PrintStreamData = "12345678" }
            .GetPrintStreamDataCopy(new PrintStreamFormatterConfiguration { ColumnFormat = ColumnFormatType.Left, PrintWidth = 18 }));
        Assert.Equal(["0123456789ABCDEF C" + nl], new ExerciseResultData { PrintStreamData = "0123456789ABCDEFG" }
            .GetPrintStreamDataCopy(new PrintStreamFormatterConfiguration { ColumnFormat = ColumnFormatType.Right, PrintWidth = 18 }));
    }

    // Stored result JSON is read back as the type named in it, nested parameter results
    // included; the plain reader gives the base type and wraps bad JSON in a HephaistosException.
    [Fact]
    public void Result_json_is_deserialised_to_the_type_it_names()
    {
        var stored = SingleStage();
        // A nested MPI parameter result is added so the round trip has to restore a parameter
        // result's concrete type.
        stored.CompetitionGroups[0].ParameterResults.Add(new ParameterResultMPI { Result = new MpiResult { XInM = 0.002, YInM = -0.001 }, NrOfShots = 2 });
        var json = ResultDataFactory.SerializeResultData(stored);
        // The enum state is stored as its name.
        Assert.Contains("\"CurrentExerciseState\":\"InCompetition\"", json);

        // The full reader returns the concrete type named in the JSON.
        var full = Assert.IsType<SingleStageExerciseResultData>(ExerciseResultData.DeserializeFullResultObject(json));
        Assert.Equal(stored.Id, full.Id);
        Assert.Equal(ExerciseState.InCompetition, full.CurrentExerciseState);
        Assert.Equal(["20", "20.0"], full.GroupTotalStrings[0]);
        Assert.Equal("9.8", full.LastShot.Scores[0]);
        var mpi = Assert.IsType<ParameterResultMPI>(Assert.Single(full.CompetitionGroups[0].ParameterResults));
        // The MPI offset of 0.002 / -0.001 m is shown in millimetres as 2.00 / -1.00.
        Assert.Equal("MPI [mm]: 2.00 / -1.00 (Schuss 2)", mpi.ToResultString(_i18n.Translation));

        var plain = ExerciseResultData.Deserialize(ResultDataFactory.SerializeResultData(MultiStage(ExerciseState.InCompetition)));
        // The plain reader gives the base type even for multi-stage JSON, keeping the base fields.
        Assert.Equal(typeof(ExerciseResultData), plain.GetType());
        Assert.Equal("3 positions", plain.ExerciseName);
        Assert.Equal(ExerciseState.InCompetition, plain.CurrentExerciseState);

        // An unknown state name makes reading fail, wrapped in HephaistosException.
        Assert.Throws<HephaistosException>(() => ExerciseResultData.Deserialize("{\"CurrentExerciseState\":\"Sleeping\"}"));
    }
}
