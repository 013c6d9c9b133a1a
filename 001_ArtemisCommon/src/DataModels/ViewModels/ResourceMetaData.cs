/*
 * Type/value pair describing a resource; ResourceMetaDataTypes holds the type strings Flag and
 * Target.
 */
namespace Artemis.Common.DataModels.ViewModels
{
    public class ResourceMetaDataTypes
    {
        public const string Flag = "Flag";
        public const string Target = "Target";
    }
    public class ResourceMetaData
    {
        public string Type { get; set; } = String.Empty;
        public string Value { get; set; } = String.Empty;
    }
}
