namespace Artemis.GuiComponents.Common.DataModels.Payload.ShotList
{
    /// <summary>
    /// Horizontal alignment of the values in a shot list column.
    /// </summary>
    public enum ValueAlignment
    {
        Center
    }
}
