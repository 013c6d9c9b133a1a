/*
 * Extends the base score box with series totals and running-target exercise state. Unlike its
 * siblings, both start as empty instances rather than null.
 */
using System.Collections.Generic;
using Artemis.Common.DataModels.ViewModels.ScoreBox.Models;
using Artemis.GuiComponents.Common.DataModels.Payload.ShotList;

namespace Artemis.GuiComponents.Common.DataModels.Payload.ScoreBox.RunningTarget
{
    public class RunningTargetScoreBoxPayload : BaseScoreBoxPayload
    {
        public List<TotalDataDescriptor> SeriesTotalData { get; set; } = new List<TotalDataDescriptor>();
        public RunningTargetExerciseStateData ExerciseStateData { get; set; } = new RunningTargetExerciseStateData();
    }
}
