using System.Text.Json.Serialization;

namespace Artemis.Common.DataModels.ViewModels
{
    /// <summary>
    /// A viewing compatible version of Artemis.Common.Interfaces.IArtemisTarget, which is a object that represents a target within a exercise setting
    /// </summary>
    public class TargetViewData
    {
        /// <summary>
        /// Ident of the target, can be used to reference a target within the exercise
        /// </summary>
        public int TargetIdent { get; set; }
        /// <summary>
        /// OPTIONAL, can be null or string.Empty - When querying the container/server side settings e.g TargetPicture('image_identifier') this is the image_identifier
        /// </summary>
        public string Position { get; set; } = String.Empty;
        /// <summary>
        /// A wrapper type of the database model Artemis.Common.Interfaces.IShot with a reduced set of properties to be transported over wire and a compatible DateTime object.
        /// </summary>
        public List<ShotViewData> Shots { get; set; } = new List<ShotViewData>();

        /// <summary>
        /// The id of the selected background image for this target (i.e. a white croissant) - defaults to Guid.Empty so no background is used.
        /// </summary>
        public Guid TargetPictureId { get; set; } = Guid.Empty;

        /// <summary>
        /// A list of descriptors used to display a specific, external provided, info layer.
        /// </summary>
        public List<InfoLayerContributorMetaData> InfoLayerContributors { get; set; } =
            new List<InfoLayerContributorMetaData>();

        /// <summary>
        /// This is the per-target counterpart of ExerciseViewData.ParameterResultStrings. It starts
        /// as an empty list rather than null, like the other lists in this class, so a receiver can
        /// iterate without a null check unless a sender explicitly sets null.
        /// </summary>
        public List<string> ParameterResultStrings { get; set; } = new List<string>();
    }
}
