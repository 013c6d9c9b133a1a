namespace Telvedor.Common.Time;

/// <summary>
/// Interface to provide dedicated Styx Time e.g. for FAT tests
/// </summary>
public interface IStyxTimeDebugSender
{
    /// <summary>
    /// The interval is given in milliseconds.
    /// </summary>
    void StartSending(int sendIntervalMs);
    void StopSending();
}
