// Stands in for the event arguments of the H.Pipes package (namespace H.Pipes.Args): the members
// the error forwarding reads.
namespace H.Pipes.Args;

public class ConnectionEventArgs<T> : EventArgs
{
    public PipeConnection<T> Connection { get; }

    public ConnectionEventArgs(PipeConnection<T> connection)
    {
        Connection = connection;
    }
}

public class ConnectionMessageEventArgs<T> : ConnectionEventArgs<T>
{
    public T Message { get; }

    public ConnectionMessageEventArgs(PipeConnection<T> connection, T message) : base(connection)
    {
        Message = message;
    }
}

public class ExceptionEventArgs : EventArgs
{
    public Exception Exception { get; }

    public ExceptionEventArgs(Exception exception)
    {
        Exception = exception;
    }
}
