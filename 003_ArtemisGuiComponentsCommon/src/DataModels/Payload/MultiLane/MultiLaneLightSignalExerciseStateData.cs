/*
 * Collects light-signal exercise state per integer key in a concurrent dictionary; the state type
 * comes from the light-signal score box namespace imported here.
 */
using System.Collections.Concurrent;
using Artemis.Common.DataModels.ViewModels.ScoreBox.Models;
using Artemis.GuiComponents.Common.DataModels.Payload.ScoreBox.LightSignal;

namespace Artemis.GuiComponents.Common.DataModels.Payload.MultiLane
{
    public class MultiLaneLightSignalExerciseStateData
    {
        public ConcurrentDictionary<int, LightSignalExerciseStateData> LightSignalExerciseStateDatas { get; set; } =
            new ConcurrentDictionary<int, LightSignalExerciseStateData>();
    }
}
