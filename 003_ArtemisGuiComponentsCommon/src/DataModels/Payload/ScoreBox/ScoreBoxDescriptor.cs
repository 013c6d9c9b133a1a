/*
 * Pairs any IScoreBoxPayload subtype with a layout string; both start null until they are
 * assigned.
 */
using Artemis.Common.DataModels.ViewModels.ScoreBox.Models;
using Artemis.GuiComponents.Common.DataModels.Payload.ShotList;

namespace Artemis.GuiComponents.Common.DataModels.Payload.ScoreBox
{
    public class ScoreBoxDescriptor
    {
        public IScoreBoxPayload? Payload { get; set; }
        public string? Layout { get; set; }
    }
}
