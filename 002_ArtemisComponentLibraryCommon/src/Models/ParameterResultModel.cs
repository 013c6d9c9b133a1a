/*
 * Display form of a parameter result, made of a heading name and ordered name/value rows, both
 * non-null by default.
 */
using Artemis.ComponentLibrary.Common.Models.ParameterResults;

namespace Artemis.ComponentLibrary.Common.Models
{
    public class ParameterResultModel
    {
        public string Name { get; set; } = string.Empty;

        public List<ParameterResultValueItem> Values { get; set; } = new List<ParameterResultValueItem>();
    }
}
