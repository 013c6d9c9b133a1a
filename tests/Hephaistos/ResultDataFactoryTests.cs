/*
 * Checks that ResultDataFactory writes result data as JSON tagged with the type's
 * assembly-qualified name in ResultDataType. It reads that JSON back into the same type and
 * migrates older layouts chosen by ProductVersion. Old popup and parameter results are written as
 * raw JSON, read through CreateResultDataFromString, and their migrated fields are checked.
 * Unresolvable types, types outside the result hierarchy and bodies that do not fit the type are
 * expected to raise HephaistosException.
 */
using Artemis.ComponentLibrary.Common.Models.ExerciseResults.PopupMilitaryExercise;
using Artemis.ComponentLibrary.Common.Models.ParameterResults;
using Hephaistos.Common.Exceptions;
using Hephaistos.Common.ResultData;
using Newtonsoft.Json.Linq;
using Xunit;

namespace FsaDataRecorderStyx.Tests.HephaistosParts;

public class ResultDataFactoryTests
{
    // A result is created, written as JSON, checked and read back as its own type.
    [Fact]
    public void Result_round_trips_through_the_factory_as_its_concrete_type()
    {
        var definitionId = Guid.NewGuid();
        // Score exists only on the test subclass, so the round trip shows that properties of a
        // derived type survive.
        var result = new LaneTestResultData { ComponentDefinitionId = definitionId, BackupDataString = "backup", Score = 97.5m };

        var json = ResultDataFactory.SerializeResultData(result);

        // The reader picks the class from this name.
        Assert.Equal(typeof(LaneTestResultData).AssemblyQualifiedName, JObject.Parse(json)["ResultDataType"]!.Value<string>());
        Assert.True(ResultDataFactory.IsResultDataTypeValid(json));
        var read = Assert.IsType<LaneTestResultData>(ResultDataFactory.CreateResultDataFromString(json));
        Assert.Equal(definitionId, read.ComponentDefinitionId);
        Assert.Equal("backup", read.BackupDataString);
        Assert.Equal(97.5m, read.Score);
        // The JObject extension yields the same concrete type as the string reader.
        Assert.IsType<LaneTestResultData>(JObject.Parse(json).ConvertToResultData());
    }

    // Old popup results get the generic face migration (by namespace prefix) and the popup one:
    // single totals become lists, also in every target entry.
    [Fact]
    public void Old_popup_result_is_migrated_before_it_is_read()
    {
        // Version 3.1.0 is older than 3.2.0, so both the face migration and the popup migration
        // run.
        var read = Assert.IsType<PopupMilitaryExerciseResultData>(ResultDataFactory.CreateResultDataFromString(PopupJson("3.1.0")));

        // The face migration replaces the written ScoreBoard and its data with
        // LiveCompetitionResultsView and an empty string.
        Assert.Equal("LiveCompetitionResultsView", read.FaceSelector);
        Assert.Equal("", read.FaceSpecificData);
        // Total 42, TotalString "42" and the bare ScoreToPass 30 each become one-element lists.
        Assert.Equal(new[] { 42m }, read.Totals);
        Assert.Equal(new[] { "42" }, read.TotalStrings);
        Assert.Equal(new decimal?[] { 30m }, read.ScoreToPass);
        Assert.Equal(2, read.TargetSpecificResultData.Count);
        // Each target entry is migrated too: 20 and "22" end up as one-element lists in the first
        // and second entry.
        Assert.Equal(new[] { 20m }, read.TargetSpecificResultData[0].Totals);
        Assert.Equal(new[] { "22" }, read.TargetSpecificResultData[1].TotalStrings);

        // From 3.2.0 on the layout is current and nothing is touched.
        var current = Assert.IsType<PopupMilitaryExerciseResultData>(ResultDataFactory.CreateResultDataFromString(PopupJson("3.2.0")));
        // At 3.2.0 the old single Total and TotalString fields map to nothing, so the lists stay
        // empty.
        Assert.Equal("ScoreBoard", current.FaceSelector);
        Assert.Empty(current.Totals);
        Assert.Empty(current.TargetSpecificResultData[0].TotalStrings);

        // A result this build writes is current: read back, its face stays as written.
        var written = new PopupMilitaryExerciseResultData { FaceSelector = "ScoreBoard", FaceSpecificData = "{\"Rows\":3}" };
        // JSON written by the factory counts as current, so reading it back leaves the face
        // untouched.
        var reread = Assert.IsType<PopupMilitaryExerciseResultData>(ResultDataFactory.CreateResultDataFromString(ResultDataFactory.SerializeResultData(written)));
        Assert.Equal(("ScoreBoard", "{\"Rows\":3}"), (reread.FaceSelector, reread.FaceSpecificData));
    }

    // Parameter results written before 2025.3.0-alpha.615 keep their values in today's Result.
    [Fact]
    public void Old_parameter_results_are_read_into_their_current_result()
    {
        // The old flat fields of each parameter result come back under its Result.
        var mpi = ReadOld<ParameterResultMPI>(new JObject { ["XInM"] = 0.002, ["YInM"] = -0.001 });
        Assert.Equal((0.002, -0.001), (mpi.Result.XInM, mpi.Result.YInM));
        var cloud = ReadOld<ParameterResultCloud>(new JObject { ["CenterXInM"] = 0.01, ["CenterYInM"] = -0.02, ["RadiusInM"] = 0.015 });
        Assert.Equal((0.01, -0.02, 0.015), (cloud.Result.CenterXInM, cloud.Result.CenterYInM, cloud.Result.RadiusInM));
        var box = ReadOld<ParameterResultBoundingBox>(new JObject { ["CenterXInM"] = 0.0, ["CenterYInM"] = 1.0, ["WidthInM"] = 2.0, ["HeightInM"] = 4.0 });
        // The old box gives centre and size: centre (0, 1) with width 2 and height 4 gives x from
        // -1 to 1 and y from -1 to 3.
        Assert.Equal((-1.0, 1.0, -1.0, 3.0), (box.Result.MinXInM, box.Result.MaxXInM, box.Result.MinYInM, box.Result.MaxYInM));
    }

    /// <summary>
    /// Writes the type name and a version before the cutoff into the given JSON, so the factory
    /// treats it as an old layout.
    /// </summary>
    private static T ReadOld<T>(JObject json) where T : HephaistosResultData
    {
        json["ResultDataType"] = typeof(T).AssemblyQualifiedName;
        json["ProductVersion"] = "2025.2.0";
        return Assert.IsType<T>(ResultDataFactory.CreateResultDataFromString(json.ToString()));
    }

    [Fact]
    public void Unknown_or_missing_types_are_refused()
    {
        // The type name cannot be resolved, so validation fails and creation throws.
        var unknown = "{\"ResultDataType\":\"Nowhere.NoResult, Nowhere\",\"ProductVersion\":\"2026.1.0\"}";
        Assert.False(ResultDataFactory.IsResultDataTypeValid(unknown));
        Assert.Throws<HephaistosException>(() => ResultDataFactory.CreateResultDataFromString(unknown));

        // A resolvable type outside the result hierarchy is not created either.
        var foreign = "{\"ResultDataType\":\"" + typeof(ResultDataFactoryTests).AssemblyQualifiedName + "\"}";
        // This test class resolves as a type but is not a result data type.
        Assert.Throws<HephaistosException>(() => ResultDataFactory.CreateResultDataFromString(foreign));

        // An empty string and JSON without ResultDataType are both invalid.
        Assert.False(ResultDataFactory.IsResultDataTypeValid(""));
        Assert.False(ResultDataFactory.IsResultDataTypeValid("{\"ProductVersion\":\"2026.1.0\"}"));
        // A body that does not fit the type is reported as a HephaistosException as well.
        var misfit = JObject.Parse(PopupJson("3.2.0"));
        // A string stands where a list of target entries is expected.
        misfit["TargetSpecificResultData"] = "none";
        Assert.Throws<HephaistosException>(() => ResultDataFactory.CreateResultDataFromString(misfit.ToString()));
    }

    private static string PopupJson(string productVersion)
    {
        // Both versions use the old single Total and TotalString fields, in the body and in each
        // target entry; only ScoreToPass depends on the version.
        var json = new JObject
        {
            ["ResultDataType"] = typeof(PopupMilitaryExerciseResultData).AssemblyQualifiedName,
            ["ProductVersion"] = productVersion,
            ["FaceSelector"] = "ScoreBoard",
            ["FaceSpecificData"] = "{\"Rows\":3}",
            ["Total"] = 42m,
            ["TotalString"] = "42",
            ["TargetSpecificResultData"] = new JArray(
                new JObject { ["Total"] = 20m, ["TotalString"] = "20" },
                new JObject { ["Total"] = 22m, ["TotalString"] = "22" }),
        };
        // Before 3.2.0 ScoreToPass was a single number.
        json["ScoreToPass"] = productVersion.StartsWith("3.1") ? new JValue(30m) : new JArray(30m);
        return json.ToString();
    }
}

/// <summary>
/// A minimal component result with one extra property, used to check that the factory round-trips a
/// derived type.
/// </summary>
public class LaneTestResultData : HephaistosComponentResultData
{
    public decimal Score { get; set; }
}
