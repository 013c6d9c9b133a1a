namespace Artemis.GuiComponents.Common.DataModels.Payload.Face
{
    /// <summary>
    /// Marks the data of a face; the FaceSelector of the FaceDescriptor names its concrete type.
    /// </summary>
    public interface IFacePayload
    {
    }
}
