/*
 * Request carrying the initial exercise result data and the connection definition, both as
 * strings.
 */
namespace RangeOperations.Common.Models.Contracts.ActiveConnection;

public class StartActiveConnectionRequest
{
    public string InitialExerciseResultData { get; set; }
    public string ActiveConnectionDefinition { get; set; }
}
