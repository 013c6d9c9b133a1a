namespace Telvedor.Common.UpdateMessage;

/// <summary>
/// List of possible event types of the UpdateMessage
/// </summary>
public enum UpdateMessageType
{
    /// <summary>
    /// UpdateMessageType.Update
    /// </summary>
    Update,

    /// <summary>
    /// UpdateMessageType.Insert
    /// </summary>
    Insert,

    /// <summary>
    /// UpdateMessageType.Remove
    /// </summary>
    Remove
}
