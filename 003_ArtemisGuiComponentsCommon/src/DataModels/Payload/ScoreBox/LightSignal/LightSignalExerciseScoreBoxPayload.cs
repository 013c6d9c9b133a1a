/*
 * Extends the base score box with optional series totals and light-signal exercise state, for
 * exercises driven by light signals.
 */
using System.Collections.Generic;
using Artemis.Common.DataModels.ViewModels.ScoreBox.Models;
using Artemis.GuiComponents.Common.DataModels.Payload.ScoreBox.LightSignal;

namespace Artemis.GuiComponents.Common.DataModels.Payload.ScoreBox.LightSignal
{
    public class LightSignalExerciseScoreBoxPayload: BaseScoreBoxPayload
    {
        public List<TotalDataDescriptor>? SeriesTotalData { get; set; }
        public LightSignalExerciseStateData? LightSignalExerciseState { get; set; }
    }
}
