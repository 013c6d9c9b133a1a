namespace Artemis.RemoteControl.Client.AthleteMonitor.WatchTower
{
    /// <summary>
    /// Server side defined code when a command was successfull or not. this is a simplification of the server side implementation.
    /// </summary>
    public enum SuccessCodeType
    {
        /// <summary>
        /// Values below zero are client side outcomes; Failed is 0 so a default value reads as a
        /// failure.
        /// </summary>
        Undefined = -2,
        Timeout = -1,
        Failed = 0,
        Success = 1,
        /// <summary>
        /// Canceled lies above Success, so checks must compare for equality and never use a
        /// greater-than test.
        /// </summary>
        Canceled = 2
    }
}
