/*
 * Extends the base score box with optional totals for an exercise made of several stages.
 */
using Artemis.Common.DataModels.ViewModels.ScoreBox.Models;
using Artemis.GuiComponents.Common.DataModels.Payload.ShotList;

namespace Artemis.GuiComponents.Common.DataModels.Payload.ScoreBox.MultiStageExercise
{
    public class MultiStageExerciseScoreBoxPayload: BaseScoreBoxPayload
    {
        public MultiStageTotalsData? MultiStageTotalData { get; set; }
    }
}
