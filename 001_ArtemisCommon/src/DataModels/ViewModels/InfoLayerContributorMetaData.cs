/*
 * Describes one info layer contributor by type, name and free-form string properties.
 */
namespace Artemis.Common.DataModels.ViewModels
{
    public class InfoLayerContributorMetaData
    {
        public string Type { get; set; }
        public string Name { get; set; }
        public Dictionary<string, string> Properties { get; set; }
    }
}
