/*
 * Names the layers of a target picture, with TargetLayer as the zero value.
 */
namespace Artemis.GuiComponents.Common.DataModels
{
    public enum TargetPictureLayer
    {
        TargetLayer,
        HitLayer,
        InfoLayer,
        AimingLayer,
        BottomAimingLayer
    }
}
