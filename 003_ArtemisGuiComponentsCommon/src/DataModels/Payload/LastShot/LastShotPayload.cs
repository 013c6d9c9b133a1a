/*
 * Last shot data: a miss flag, plus the shot number, fire kind and score held as strings that
 * default to empty.
 */
namespace Artemis.GuiComponents.Common.DataModels.Payload.LastShot
{
    public class LastShotPayload
    {
        public bool Miss { get; set; }
        public string ShotNumber { get; set; } = string.Empty;
        public string Firekind { get; set; } = string.Empty;
        public string Score { get; set; } = string.Empty;
    }
}
