// Stands in for PipeClient<T> of the H.Pipes package, over System.IO.Pipes: connects to the named
// pipe on this machine (waiting until the server is there), reconnects on its own after the server
// went away, and raises the events the error forwarder hooks.
using System.IO.Pipes;
using H.Pipes.Args;

namespace H.Pipes;

public sealed class PipeClient<T> : IAsyncDisposable
{
    private readonly CancellationTokenSource _cancellation = new();
    private readonly object _lock = new();
    private Task? _connecting;

    public string PipeName { get; }

    public bool AutoReconnect { get; set; } = true;

    public TimeSpan ReconnectionInterval { get; set; } = TimeSpan.FromMilliseconds(100);

    public PipeConnection<T>? Connection { get; private set; }

    public bool IsConnected => Connection?.IsConnected ?? false;

    public bool IsConnecting
    {
        get
        {
            lock (_lock)
                return _connecting is { IsCompleted: false };
        }
    }

    public event EventHandler<ConnectionEventArgs<T>>? Connected;
    public event EventHandler<ConnectionEventArgs<T>>? Disconnected;
    public event EventHandler<ConnectionMessageEventArgs<T>>? MessageReceived;
    public event EventHandler<ExceptionEventArgs>? ExceptionOccurred;

    public PipeClient(string pipeName)
    {
        PipeName = pipeName;
    }

    /// <summary>
    /// Completes once connected; while no server listens it keeps waiting for one.
    /// </summary>
    public Task ConnectAsync(CancellationToken cancellationToken = default)
    {
        lock (_lock)
        {
            if (_connecting is { IsCompleted: false })
                return _connecting;
            _connecting = ConnectCoreAsync(cancellationToken);
            return _connecting;
        }
    }

    private async Task ConnectCoreAsync(CancellationToken cancellationToken)
    {
        using var linked = CancellationTokenSource.CreateLinkedTokenSource(_cancellation.Token, cancellationToken);
        var stream = new NamedPipeClientStream(".", PipeName, PipeDirection.InOut, PipeOptions.Asynchronous);
        try
        {
            await stream.ConnectAsync(linked.Token).ConfigureAwait(false);
        }
        catch
        {
            await stream.DisposeAsync().ConfigureAwait(false);
            throw;
        }

        var connection = new PipeConnection<T>(PipeName, stream);
        Connection = connection;
        _ = ReadAsync(connection);
        Connected?.Invoke(this, new ConnectionEventArgs<T>(connection));
    }

    private async Task ReadAsync(PipeConnection<T> connection)
    {
        try
        {
            await connection.ReadLoopAsync(
                message => MessageReceived?.Invoke(this, new ConnectionMessageEventArgs<T>(connection, message)),
                _cancellation.Token).ConfigureAwait(false);
        }
        catch (OperationCanceledException)
        {
            return;
        }
        catch (Exception e)
        {
            ExceptionOccurred?.Invoke(this, new ExceptionEventArgs(e));
        }

        await connection.DisposeAsync().ConfigureAwait(false);
        Disconnected?.Invoke(this, new ConnectionEventArgs<T>(connection));
        if (!AutoReconnect || _cancellation.IsCancellationRequested)
            return;

        try
        {
            await Task.Delay(ReconnectionInterval, _cancellation.Token).ConfigureAwait(false);
            await ConnectAsync().ConfigureAwait(false);
        }
        catch (OperationCanceledException)
        {
        }
        catch (Exception e)
        {
            ExceptionOccurred?.Invoke(this, new ExceptionEventArgs(e));
        }
    }

    /// <summary>
    /// Connects first when not connected and no connection attempt is under way; otherwise a
    /// client without a connection throws.
    /// </summary>
    public async Task WriteAsync(T value, CancellationToken cancellationToken = default)
    {
        if (!IsConnected && AutoReconnect && !IsConnecting)
            await ConnectAsync(cancellationToken).ConfigureAwait(false);

        var connection = Connection;
        if (connection == null || !connection.IsConnected)
            throw new InvalidOperationException("Client is not connected");

        await connection.WriteAsync(value, cancellationToken).ConfigureAwait(false);
    }

    public async ValueTask DisposeAsync()
    {
        _cancellation.Cancel();
        if (Connection != null)
            await Connection.DisposeAsync().ConfigureAwait(false);
    }
}
