/*
 * A name/value string pair; both default to empty rather than null.
 */
namespace Artemis.ComponentLibrary.Common.Models
{
    public class SingleParameterValueModel
    {
        public string Name { get; set; } = string.Empty;

        public string Value { get; set; } = string.Empty;
    }
}
