/*
 * One name/value row of a ParameterResultModel; both strings default to empty.
 */
namespace Artemis.ComponentLibrary.Common.Models.ParameterResults
{
    public class ParameterResultValueItem
    {
        public string Name { get; set; } = string.Empty;

        public string Value { get; set; } = string.Empty;
    }
}
