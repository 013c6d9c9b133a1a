/*
 * Face payload for the live competition results view. It bundles the target picture drawing, firer
 * info, program info and score box descriptor. Because it implements IFacePayload, it can be
 * placed in a FaceDescriptor; no property has a default, so each one is null until set.
 */
using Artemis.GuiComponents.Common.DataModels.Payload.FirerInfo;
using Artemis.GuiComponents.Common.DataModels.Payload.ProgramInfo;
using Artemis.GuiComponents.Common.DataModels.Payload.ScoreBox;
using Artemis.GuiComponents.Common.DataModels.Payload.TargetPicture;

namespace Artemis.GuiComponents.Common.DataModels.Payload.Face.LiveCompetitionResults
{
    public class LiveCompetitionResultsViewFacePayload : IFacePayload
    {
        public TargetPictureDrawingPayload TargetPictureDrawing { get; set; }

        public FirerInfoPayload Firer { get; set; }

        public ProgramInfoPayload ProgramInfo { get; set; }

        public ScoreBoxDescriptor ScoreBoxDescriptor { get; set; }
    }
}
