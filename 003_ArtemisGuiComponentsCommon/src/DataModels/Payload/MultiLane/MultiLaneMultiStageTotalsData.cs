/*
 * Holds multi-stage totals per integer key in a concurrent dictionary, which allows updates from
 * several threads at once.
 */
using System.Collections.Concurrent;
using Artemis.Common.DataModels.ViewModels.ScoreBox.Models;

namespace Artemis.GuiComponents.Common.DataModels.Payload.MultiLane
{
    public class MultiLaneMultiStageTotalsData
    {
        public ConcurrentDictionary<int, MultiStageTotalsData> MultiStageTotalsDatas { get; set; } =
            new ConcurrentDictionary<int, MultiStageTotalsData>();
    }
}
