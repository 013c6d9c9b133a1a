/*
 * Builds a Serilog logger from LogSettings with optional enrichers and optional file and console
 * sinks. It keeps the main minimum level in a LoggingLevelSwitch, so it can be changed at run time
 * after CreateLogger has been called. Separate switches cap "Microsoft" and "System" sources
 * together, and "Quartz" sources on their own. SetLogLevelToLowerLevelOfRangeAndSettings moves
 * only the main switch. It compares against the configured level each time, not against the
 * current switch value.
 */
using System;
using System.IO;
using Telvedor.Settings.LogSettings;
using Serilog;
using Serilog.Core;
using Serilog.Events;

namespace Telvedor.Settings 
{
    public class LogBehaviour : ILogBehaviour
    {
        private readonly LogSettings.LogSettings _logSettings;
        private readonly LoggingLevelSwitch _loggingLevelSwitch;
        /// <summary>
        /// Shared by the "Microsoft" and "System" overrides, so both prefixes always follow one
        /// level.
        /// </summary>
        private readonly LoggingLevelSwitch _loggingLevelSwitchMicrosoft;
        private readonly LoggingLevelSwitch _quartzMinimumLevel;

        public string MinimumLevel => _loggingLevelSwitch.MinimumLevel.ToString();
        public string LogPath => _logSettings.FileLoggerSettings.Path;

        public LogBehaviour(LogSettings.LogSettings logSettings)
        {
            _logSettings          = logSettings;
            _loggingLevelSwitch   = new LoggingLevelSwitch(_logSettings.MinimumLevel);
            _loggingLevelSwitchMicrosoft =new LoggingLevelSwitch(_logSettings.MicrosoftMinimumLevel);
            _quartzMinimumLevel = new LoggingLevelSwitch(_logSettings.QuartzMinimumLevel);
        }

        /// <summary>
        /// Each call builds a new logger, but every logger built here is tied to the same switch
        /// instances, so a later level change affects all of them.
        /// </summary>
        public Logger CreateLogger()
        {
            var loggerConfig = new LoggerConfiguration();
            loggerConfig.MinimumLevel.ControlledBy(_loggingLevelSwitch);
            loggerConfig.MinimumLevel.Override("Microsoft", _loggingLevelSwitchMicrosoft);
            loggerConfig.MinimumLevel.Override("System", _loggingLevelSwitchMicrosoft);
            loggerConfig.MinimumLevel.Override("Quartz", _quartzMinimumLevel);

            if(_logSettings.EnrichFromLogContext)
                loggerConfig.Enrich.FromLogContext();
            if(_logSettings.EnrichWithMachineName)
                loggerConfig.Enrich.WithMachineName();
            if(_logSettings.EnrichWithThreadId)
                loggerConfig.Enrich.WithThreadId();
            
            if (_logSettings.UseFileLogger)
            {
                try
                {
                    // The directory is created up front so the file sink can open its path. A
                    // failure is only logged on the static Log, and the sink is still configured.
                    var parentDirectory = Directory.GetParent(_logSettings.FileLoggerSettings.Path);
                    if (parentDirectory != null) Directory.CreateDirectory(parentDirectory.FullName);
                }
                catch (Exception ex)
                {
                    Log.Warning(ex, "Failed to crete directory for FileLogger: {FileLoggerPath}", _logSettings.FileLoggerSettings.Path);
                }
              
                // Each sink is wrapped in a sub-logger at Verbose and written asynchronously.
                // Filtering is therefore left entirely to the switches and overrides above.
                loggerConfig.WriteTo.Logger(logger => 
                    logger.WriteTo.Async(a => a.File(_logSettings.FileLoggerSettings.Path,
                        outputTemplate: "{Timestamp:yyyy-MM-dd HH:mm:ss.fff zzz} [{Level:u3}] {Message:lj}{NewLine}{Exception}",
                        rollingInterval: _logSettings.FileLoggerSettings.RollingInterval,
                        fileSizeLimitBytes: _logSettings.FileLoggerSettings.FileSizeLimitBytes,
                        rollOnFileSizeLimit: _logSettings.FileLoggerSettings.RollOnFileSizeLimit,
                        retainedFileCountLimit: _logSettings.FileLoggerSettings.RetainedFileCountLimit)),
                    LogEventLevel.Verbose);
            }

            if (_logSettings.UseConsoleLogger)
            {
                loggerConfig.WriteTo.Logger(logger => logger.WriteTo.Async(a => a.Console()),LogEventLevel.Verbose);
            }

            return loggerConfig.CreateLogger();
        }

        /// <summary>
        /// In LogEventLevel, lower means more verbose (Verbose &lt; Debug &lt; Information &lt;
        /// Warning). For example, range Debug with settings Information gives Debug. Range Warning
        /// with settings Information gives Information, so a range can lower the level but never
        /// raise it above the setting.
        /// </summary>
        public void SetLogLevelToLowerLevelOfRangeAndSettings(LogEventLevel rangeLogLevel)
        {
            var lowerLogLevel = rangeLogLevel < _logSettings.MinimumLevel ? rangeLogLevel : _logSettings.MinimumLevel;
            Log.Information(
                "RangeLogLevel: {RangeLogLevel}, SettingsLogLevel: {SettingsLogLevel} -> using lower level: {LowerLogLevel}",
                rangeLogLevel, _logSettings.MinimumLevel, lowerLogLevel);
            _loggingLevelSwitch.MinimumLevel = lowerLogLevel;
        }
    }
}
