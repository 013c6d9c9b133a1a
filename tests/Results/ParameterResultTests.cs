/*
 * Checks the parameter-result models against a German translation that I18nFiles builds over an
 * English fallback: their display strings, their name/value models and their clones. Values are
 * stored in metres and shown in the unit that each heading names.
 */
using Artemis.Common.ShotAnalytics.Models;
using Artemis.ComponentLibrary.Common.Models;
using Artemis.ComponentLibrary.Common.Models.ParameterResults;
using FsaDataRecorderStyx.Tests.TelvedorCommon;
using Xunit;

namespace FsaDataRecorderStyx.Tests.Results;

/// <summary>
/// Joins the working-directory collection because I18nFiles writes and deletes i18n/, and xUnit
/// creates a new instance, and so new files, for each test.
/// </summary>
[Collection(WorkingDirectoryCollection.Name)]
public class ParameterResultTests : IDisposable
{
    private readonly I18nFiles _i18n = new();

    public void Dispose() => _i18n.Dispose();

    // Each parameter result becomes its display string in the range language, English texts
    // standing in for keys the German file lacks.
    [Fact]
    public void Parameter_results_become_translated_display_strings()
    {
        var t = _i18n.Translation;

        // Worked values: 0.0025 m is 2.50 mm and -0.00125 m is -1.25 mm; "Schuss" comes from the
        // German file, and "MPI" and "mm" come from the English one. The cloud's 0.015 m radius
        // shows as a 3.0 cm diameter. The box centre is (-0.02+0.04)/2 = 0.01 m, with a width of
        // 0.06 m.
        Assert.Equal("MPI [mm]: 2.50 / -1.25 (Schuss 7)",
            new ParameterResultMPI { Result = new MpiResult { XInM = 0.0025, YInM = -0.00125 }, NrOfShots = 7 }.ToResultString(t));
        Assert.Equal("Streukreis [cm]: Ø3.0",
            new ParameterResultCloud { Result = new CloudResult { CenterXInM = 0.01, RadiusInM = 0.015 } }.ToResultString(t));
        Assert.Equal("Box [m]: cx 0.01 cy 0.50 w 0.06 h 1.00",
            new ParameterResultBoundingBox { Result = new BoundingBoxResult { MinXInM = -0.02, MaxXInM = 0.04, MinYInM = 0, MaxYInM = 1 } }.ToResultString(t));
        Assert.Equal("ES [mm]: 34.50 (Schuss 5)",
            new ParameterResultExtremeSpread { DistanceInM = 0.0345, NrOfShots = 5 }.ToResultString(t));
        Assert.Equal("Teiler [mm]: 1.25, 12.00",
            new ParameterResultBestTeiler { Teilers = [0.00125, 0.012] }.ToResultString(t));
        Assert.Equal("Wind : 3 m/s", new ParameterResultGeneric { Title = "i18n.Generic.Wind", Value = "3 m/s" }.ToResultString(t));
        // A title that is not an i18n key yields an empty heading, which leaves only the separator
        // and the value.
        Assert.Equal(" : raw", new ParameterResultGeneric { Title = "Wind", Value = "raw" }.ToResultString(t));
    }

    // The model form lists the named values under the same heading; a clone is a separate copy.
    [Fact]
    public void Parameter_result_models_and_clones()
    {
        var cloud = new ParameterResultCloud { ResultValid = true, Result = new CloudResult { CenterXInM = 0.01, CenterYInM = -0.02, RadiusInM = 0.015 } };

        var model = cloud.ToResultModel(_i18n.Translation);

        Assert.Equal("Streukreis [cm]", model.Name);
        // cx and cy are the centre in cm with two decimals, and the diameter value has no name.
        Assert.Equal([("cx", "1.00"), ("cy", "-2.00"), ("", "3.0")], model.Values.Select(v => (v.Name, v.Value)));

        var clone = Assert.IsType<ParameterResultCloud>(cloud.Clone());
        clone.Result.RadiusInM = 1;
        Assert.True(clone.ResultValid);
        Assert.Equal(ParameterResultTypes.Cloud, clone.ParameterResultType);
        Assert.Equal(0.015, cloud.Result.RadiusInM);

        // The Teilers list is copied on Clone, so adding to the clone's list leaves the original
        // with its single value.
        var teiler = new ParameterResultBestTeiler { Teilers = [0.001] };
        var teilerClone = (ParameterResultBestTeiler)teiler.Clone();
        teilerClone.Teilers.Add(0.002);
        Assert.Equal([0.001], teiler.Teilers);
        Assert.Equal(ParameterResultTypes.BestTeiler, teilerClone.ParameterResultType);
        Assert.Equal([("", "1.00")], teiler.ToResultModel(_i18n.Translation).Values.Select(v => (v.Name, v.Value)));
    }
}
