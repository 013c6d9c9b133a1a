namespace Artemis.Common.DataModels.ViewModels.Target;

/// <summary>
/// Kind of final face a FinalFaceData describes.
/// </summary>
public enum FinalFaceType
{
    Final
}
