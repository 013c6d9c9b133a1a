using Serilog.Events;

namespace Telvedor.Settings
{
    public interface ILogBehaviour
    {
        /// <summary>
        /// MinimumLevel must parse as a Serilog level name.
        /// </summary>
        string MinimumLevel { get; } //its a string due to telvedor constraints of settings editor type = string
        string LogPath { get; }

        /// <summary>
        /// The effective level becomes the lower, more verbose one of the range level and the
        /// configured level.
        /// </summary>
        void SetLogLevelToLowerLevelOfRangeAndSettings(LogEventLevel rangeLogLevel);
    }
}
