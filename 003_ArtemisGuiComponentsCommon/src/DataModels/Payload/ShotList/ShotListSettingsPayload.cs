namespace Artemis.GuiComponents.Common.DataModels.Payload.ShotList
{
    /// <summary>
    /// Payload for the shot list
    /// </summary>
    public class ShotListSettingsPayload
    {
        /// <summary>
        /// Defaults to false; NumberOfShots defaults to 0.
        /// </summary>
        public bool FillDirectionTopToBottom { get; set; }
        public int NumberOfShots { get; set; }
    }
}
