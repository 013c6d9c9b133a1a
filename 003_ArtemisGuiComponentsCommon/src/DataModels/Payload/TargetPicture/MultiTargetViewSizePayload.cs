/*
 * Carries a view size for the target picture at the given index.
 */
namespace Artemis.GuiComponents.Common.DataModels.Payload.TargetPicture
{
    public class MultiTargetViewSizePayload
    {
        public int Index { get; set; }
        public ViewSizePayload? ViewSize { get; set; }
    }
}
