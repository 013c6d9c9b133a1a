namespace Artemis.GuiComponents.Common.DataModels.Payload.Face
{
/// <summary>
/// Describes a face in a view.
/// In this context, a face is more a details view used for multi live results
/// and multi-stage results.
/// The idea is, that the face selector is describing a specific component to build.
/// And the face payload holds data of the face.
/// </summary>
    public class FaceDescriptor
    {
        /// <summary>
        /// Holds the face data; its concrete type must match what FaceSelector picks.
        /// </summary>
        public IFacePayload FacePayload { get; set; }

        public string FaceSelector { get; set; }
    }
}
