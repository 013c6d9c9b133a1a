namespace Telvedor.Common.UpdateMessage;

/// <summary>
/// An item together with the kind of change that happened to it.
/// </summary>
public class UpdateMessageArgs<T>
{
    public T Item { get; }

    public UpdateMessageType Type { get; }

    public UpdateMessageArgs(T item, UpdateMessageType type)
    {
        Item = item;
        Type = type;
    }
}

public static class UpdateMessageArgs
{
    public static UpdateMessageArgs<T> CreateNew<T>(T item, UpdateMessageType type)
    {
        return new UpdateMessageArgs<T>(item, type);
    }
}
