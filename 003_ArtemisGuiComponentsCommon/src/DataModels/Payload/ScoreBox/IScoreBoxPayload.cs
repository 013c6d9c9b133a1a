/*
 * Contract for score box data: the total as text, a shots descriptor and a range timer payload,
 * each readable and writable.
 */
using Artemis.GuiComponents.Common.DataModels.Payload.ShotList;
using Artemis.GuiComponents.Common.DataModels.Payload.TimerInfo;

namespace Artemis.GuiComponents.Common.DataModels.Payload.ScoreBox
{
    public interface IScoreBoxPayload
    {
        string Total { get; set; }

        ShotsPayloadDescriptor Shots { get; set; }

        RangeTimerInfoPayload Timer { get; set; }
    }
}
