namespace Telvedor.Common.Time;

/// <summary>
/// Sends the debug time at a fixed interval between StartSending and StopSending; the derived class
/// supplies the transport.
/// </summary>
public abstract class StyxTimeDebugSenderBase : IStyxTimeDebugSender
{
    private readonly object _lock = new();
    private Timer _timer;

    public void StartSending(int sendIntervalMs)
    {
        lock (_lock)
        {
            StopTimer();
            Connect();
            _timer = new Timer(_ => SendDebugTime(), null, 0, sendIntervalMs);
        }
    }

    public void StopSending()
    {
        lock (_lock)
        {
            if (StopTimer())
                Disconnect();
        }
    }

    private bool StopTimer()
    {
        if (_timer == null)
            return false;

        _timer.Dispose();
        _timer = null;
        return true;
    }

    protected abstract void Connect();

    protected abstract void Disconnect();

    protected abstract void SendDebugTime();
}
