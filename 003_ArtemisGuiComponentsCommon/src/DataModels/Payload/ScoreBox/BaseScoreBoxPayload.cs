/*
 * Common score box payload implementing IScoreBoxPayload: a total string, a shot list descriptor
 * and a range timer. The subclasses below build on it, and all three values may be null.
 */
using Artemis.GuiComponents.Common.DataModels.Payload.ShotList;
using Artemis.GuiComponents.Common.DataModels.Payload.TimerInfo;

namespace Artemis.GuiComponents.Common.DataModels.Payload.ScoreBox
{
    public class BaseScoreBoxPayload: IScoreBoxPayload
    {
        public string? Total { get; set; }
        public ShotsPayloadDescriptor? Shots { get; set; }
        public RangeTimerInfoPayload? Timer { get; set; }
    }
}
