/*
 * Carries a string payload tagged with an artefact type and a model type identifier.
 */
namespace Olympus.Common.Models.ViewModels
{
    public class CompetitionViewData
    {
        public string ArtefactType { get; set; } = string.Empty;

        public string ModelType { get; set; } = string.Empty;

        public string Data { get; set; } = string.Empty;
    }
}
