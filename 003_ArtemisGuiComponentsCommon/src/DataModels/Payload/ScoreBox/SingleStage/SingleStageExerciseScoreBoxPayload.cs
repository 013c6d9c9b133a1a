/*
 * Extends the base score box with an optional list of series totals, used for single-stage
 * exercises.
 */
using System.Collections.Generic;
using Artemis.Common.DataModels.ViewModels.ScoreBox.Models;
using Artemis.GuiComponents.Common.DataModels.Payload.ShotList;

namespace Artemis.GuiComponents.Common.DataModels.Payload.ScoreBox.SingleStage
{
    public class SingleStageExerciseScoreBoxPayload: BaseScoreBoxPayload
    {
        public List<TotalDataDescriptor>? SeriesTotalData { get; set; }
    }
}
