/*
 * Tests ConfigurationProvider against files written into
 * ProductConfiguration/ConfigurationContainer: a criteria matrix, a relevance file naming the
 * criteria that select a configuration, and a numbered configuration file. Tvtarget has all three,
 * Tvplain has only the matrix, and Tvmissing has none. Dispose deletes only the Tv* files and
 * leaves the directory in place.
 */
using Telvedor.Common.DidRom.DescriptorTypes;
using Telvedor.Configuration;
using Telvedor.ErrorHandling;
using Xunit;

namespace FsaDataRecorderStyx.Tests.TelvedorCommon;

[Collection(WorkingDirectoryCollection.Name)]
public class ConfigurationProviderTests : IDisposable
{
    private const string Root = "ProductConfiguration/ConfigurationContainer";
    // Board 0/1 selects the row, Sensor 0/1/2 the file index; -1 means "no configuration".
    private const string Matrix = "[\"[1,2,3]\",\"[4,-1,7]\"]";

    public ConfigurationProviderTests()
    {
        Directory.CreateDirectory(Root);
        File.WriteAllText(Path.Combine(Root, "TvtargetConfig.json"), Matrix);
        // Names match regardless of case, since "board" and "SENSOR" select the tests' "Board" and
        // "Sensor" criteria.
        File.WriteAllText(Path.Combine(Root, "TvtargetRelevantCriteria.json"), "[\"board\",\"SENSOR\"]");
        File.WriteAllText(Path.Combine(Root, "Tvtarget-007.json"), "{\"Configuration\":7}");
        File.WriteAllText(Path.Combine(Root, "TvplainConfig.json"), Matrix);
    }

    public void Dispose()
    {
        foreach (var file in Directory.GetFiles(Root, "Tv*"))
            File.Delete(file);
    }

    private static CriterionDescriptor Criterion(string name, int value) => new() { Name = name, Value = value };

    // The criteria named in the relevance file, in its order, lead through the matrix to the
    // configuration file whose text is returned; other criteria are ignored.
    [Fact]
    public void GetConfiguration_returns_the_file_the_criteria_matrix_points_at()
    {
        var criteria = new List<CriterionDescriptor> { Criterion("Color", 5), Criterion("Sensor", 2), Criterion("Board", 1) };

        // Board 1 picks row [4,-1,7] and Sensor 2 picks 7, so the file read is Tvtarget-007.json,
        // with the index padded to three digits.
        Assert.Equal("{\"Configuration\":7}", ConfigurationProvider.GetConfiguration("Tvtarget", criteria));
    }

    [Fact]
    public void Matrix_walk_follows_the_criteria_and_refuses_undefined_and_out_of_range_values()
    {
        var descriptor = "devicetype: test";
        // The first criterion picks the row and the second the position within it: (0,1) gives 2
        // and (1,0) gives 4.
        Assert.Equal(2, ConfigurationProvider.GetConfigurationFileIndex(new() { Criterion("a", 0), Criterion("b", 1) }, descriptor, Matrix, false));
        Assert.Equal(4, ConfigurationProvider.GetConfigurationFileIndex(new() { Criterion("a", 1), Criterion("b", 0) }, descriptor, Matrix, false));

        // (1,1) lands on -1, and an empty criteria list finds no value either; both count as
        // undefined.
        Assert.Throws<InvalidConfigurationUndefinedException>(() =>
            ConfigurationProvider.GetConfigurationFileIndex(new() { Criterion("a", 1), Criterion("b", 1) }, descriptor, Matrix, false));
        Assert.Throws<InvalidConfigurationUndefinedException>(() =>
            ConfigurationProvider.GetConfigurationFileIndex(new(), descriptor, Matrix, false));

        var outOfRange = Assert.Throws<InvalidConfigurationException>(() =>
            ConfigurationProvider.GetConfigurationFileIndex(new() { Criterion("a", 2), Criterion("b", 0) }, descriptor, Matrix, false));
        Assert.StartsWith("Failed to deserialize criteria matrix", outOfRange.Message);
        // Row 2 does not exist, so the inner exception names the first criterion, number 0.
        Assert.Contains("(curteria number: 0)", outOfRange.InnerException!.Message);

        // Fewer criteria than matrix levels: the last one meets a nested level, which is no int list.
        var tooFew = Assert.Throws<InvalidConfigurationException>(() =>
            ConfigurationProvider.GetConfigurationFileIndex(new() { Criterion("a", 0) }, descriptor, Matrix, false));
        Assert.NotNull(tooFew.InnerException);
    }

    // Every refusal raises error 148 (invalid configuration) before it throws.
    [Theory]
    [InlineData("Tvtarget", "Board", 0, "Sensor", 1, "does not exist")]
    [InlineData("Tvtarget", "Board", 0, "Other", 1, "not found in given Criteria")]
    [InlineData("Tvmissing", "Board", 0, "Sensor", 0, "No configuration matrix file found")]
    [InlineData("Tvplain", "Board", 1, "Sensor", 1, "No valid configuration found")]
    public void Unusable_configuration_raises_the_invalid_configuration_error_and_throws(
        string deviceType, string first, int firstValue, string second, int secondValue, string message)
    {
        var handler = BravorioErrorHandler.GetInstance();
        // The error is cleared first so the assertion sees it raised by this call and not by an
        // earlier test, and it is cleared again at the end so no raised error is left behind.
        handler.ClearError(BravorioErrorCodes.ErrorInvalidConfiguration);

        // Cases traced: Board 0 and Sensor 1 point at index 2, whose file was never written.
        // "Other" is not among the relevance names, so Sensor is missing. Tvmissing has no matrix
        // file. Tvplain's matrix gives -1 for the values 1 and 1.
        var exception = Assert.ThrowsAny<InvalidConfigurationException>(() =>
            ConfigurationProvider.GetConfiguration(deviceType, new List<CriterionDescriptor> { Criterion(first, firstValue), Criterion(second, secondValue) }));

        Assert.Contains(message, exception.Message);
        Assert.True(handler.ErrorIsCurrentlyRaised(BravorioErrorCodes.ErrorInvalidConfiguration));
        handler.ClearError(BravorioErrorCodes.ErrorInvalidConfiguration);
    }
}
