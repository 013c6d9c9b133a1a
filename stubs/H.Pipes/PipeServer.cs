// Stands in for PipeServer<T> of the H.Pipes package, over System.IO.Pipes: accepts any number of
// clients on the named pipe and raises the events the error receiver hooks.
using System.IO.Pipes;
using H.Pipes.Args;

namespace H.Pipes;

public sealed class PipeServer<T> : IAsyncDisposable
{
    private readonly CancellationTokenSource _cancellation = new();
    private readonly List<PipeConnection<T>> _connections = new();

    public string PipeName { get; }

    public bool IsStarted { get; private set; }

    public event EventHandler<ConnectionEventArgs<T>>? ClientConnected;
    public event EventHandler<ConnectionEventArgs<T>>? ClientDisconnected;
    public event EventHandler<ConnectionMessageEventArgs<T>>? MessageReceived;
    public event EventHandler<ExceptionEventArgs>? ExceptionOccurred;

    public PipeServer(string pipeName)
    {
        PipeName = pipeName;
    }

    /// <summary>
    /// Opens the pipe and returns; clients are accepted in the background until disposal.
    /// </summary>
    public Task StartAsync(CancellationToken cancellationToken = default)
    {
        if (IsStarted)
            throw new InvalidOperationException("Server is already started");

        var first = CreateStream();
        IsStarted = true;
        _ = AcceptLoopAsync(first, CancellationTokenSource.CreateLinkedTokenSource(_cancellation.Token, cancellationToken).Token);
        return Task.CompletedTask;
    }

    private NamedPipeServerStream CreateStream() =>
        new(PipeName, PipeDirection.InOut, NamedPipeServerStream.MaxAllowedServerInstances,
            PipeTransmissionMode.Byte, PipeOptions.Asynchronous);

    private async Task AcceptLoopAsync(NamedPipeServerStream stream, CancellationToken cancellationToken)
    {
        while (!cancellationToken.IsCancellationRequested)
        {
            try
            {
                await stream.WaitForConnectionAsync(cancellationToken).ConfigureAwait(false);
                _ = HandleConnectionAsync(new PipeConnection<T>(PipeName, stream), cancellationToken);
                stream = CreateStream();
            }
            catch (OperationCanceledException)
            {
                await stream.DisposeAsync().ConfigureAwait(false);
                return;
            }
            catch (Exception e)
            {
                ExceptionOccurred?.Invoke(this, new ExceptionEventArgs(e));
                await stream.DisposeAsync().ConfigureAwait(false);
                await Task.Delay(100, CancellationToken.None).ConfigureAwait(false);
                stream = CreateStream();
            }
        }
    }

    private async Task HandleConnectionAsync(PipeConnection<T> connection, CancellationToken cancellationToken)
    {
        lock (_connections)
            _connections.Add(connection);
        ClientConnected?.Invoke(this, new ConnectionEventArgs<T>(connection));
        try
        {
            await connection.ReadLoopAsync(
                message => MessageReceived?.Invoke(this, new ConnectionMessageEventArgs<T>(connection, message)),
                cancellationToken).ConfigureAwait(false);
        }
        catch (OperationCanceledException)
        {
        }
        catch (Exception e)
        {
            ExceptionOccurred?.Invoke(this, new ExceptionEventArgs(e));
        }

        lock (_connections)
            _connections.Remove(connection);
        await connection.DisposeAsync().ConfigureAwait(false);
        ClientDisconnected?.Invoke(this, new ConnectionEventArgs<T>(connection));
    }

    public async ValueTask DisposeAsync()
    {
        _cancellation.Cancel();
        PipeConnection<T>[] connections;
        lock (_connections)
            connections = _connections.ToArray();
        foreach (var connection in connections)
            await connection.DisposeAsync().ConfigureAwait(false);
    }
}
