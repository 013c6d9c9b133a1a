/*
 * Holds the service base URL, which ExerciseResultSigningClient parses into its BaseUri.
 */
namespace RangeOperations.Client.ProjectSettings
{
    public class RangeOperationsClientSettings
    {
        public string RangeOperationsUrl { get; set; } = "http://rangeoperations.example:8601";
    }
}
