// Stands in for PipeConnection<T> of the H.Pipes package: one end of a connected pipe, carrying
// messages as frames of a 4-byte little-endian length and the message bytes (System.IO.Pipes in
// byte mode, as message mode does not exist on Unix).
using System.Buffers.Binary;
using System.IO.Pipes;
using System.Text.Json;

namespace H.Pipes;

public sealed class PipeConnection<T> : IAsyncDisposable
{
    private readonly PipeStream _stream;
    private readonly SemaphoreSlim _writeLock = new(1, 1);

    public string PipeName { get; }

    public bool IsConnected => _stream.IsConnected;

    internal PipeConnection(string pipeName, PipeStream stream)
    {
        PipeName = pipeName;
        _stream = stream;
    }

    public async Task WriteAsync(T value, CancellationToken cancellationToken = default)
    {
        var bytes = value as byte[] ?? JsonSerializer.SerializeToUtf8Bytes(value);
        var frame = new byte[4 + bytes.Length];
        BinaryPrimitives.WriteInt32LittleEndian(frame, bytes.Length);
        bytes.CopyTo(frame, 4);

        await _writeLock.WaitAsync(cancellationToken).ConfigureAwait(false);
        try
        {
            await _stream.WriteAsync(frame, cancellationToken).ConfigureAwait(false);
            await _stream.FlushAsync(cancellationToken).ConfigureAwait(false);
        }
        finally
        {
            _writeLock.Release();
        }
    }

    /// <summary>
    /// Reads messages until the other end closes the pipe.
    /// </summary>
    internal async Task ReadLoopAsync(Action<T> onMessage, CancellationToken cancellationToken)
    {
        var header = new byte[4];
        while (await ReadExactlyOrEndAsync(header, cancellationToken).ConfigureAwait(false))
        {
            var body = new byte[BinaryPrimitives.ReadInt32LittleEndian(header)];
            if (!await ReadExactlyOrEndAsync(body, cancellationToken).ConfigureAwait(false))
                break;
            onMessage(typeof(T) == typeof(byte[]) ? (T)(object)body : JsonSerializer.Deserialize<T>(body)!);
        }
    }

    private async Task<bool> ReadExactlyOrEndAsync(byte[] buffer, CancellationToken cancellationToken)
    {
        try
        {
            await _stream.ReadExactlyAsync(buffer, cancellationToken).ConfigureAwait(false);
            return true;
        }
        catch (EndOfStreamException)
        {
            return false;
        }
    }

    public async ValueTask DisposeAsync()
    {
        await _stream.DisposeAsync().ConfigureAwait(false);
        _writeLock.Dispose();
    }
}
