using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Serilog.Events;

namespace Telvedor.Settings.LogSettings;

/// <summary>
/// The settings for logging.
/// </summary>
public class LogSettings
{
    /// <summary>
    /// Gets or sets the log events with a lower log event level that will not be logged.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    public LogEventLevel MinimumLevel { get; set; }

    /// <summary>
    /// Gets or sets the log events with a lower log event level that will be ignored if it comes from Microsoft.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    public LogEventLevel MicrosoftMinimumLevel { get; set; } = LogEventLevel.Warning;
    /// <summary>
    /// Gets or sets the log events with a lower log event level that will be ignored if it comes from Quartz.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    public LogEventLevel QuartzMinimumLevel { get; set; } = LogEventLevel.Warning;

    /// <summary>
    /// Gets or sets a value indicating whether log events should be enriched with log context data.
    /// </summary>
    public bool EnrichFromLogContext { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether log events should be enriched with machine name.
    /// </summary>
    public bool EnrichWithMachineName { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether log events should be enriched with thread id.
    /// </summary>
    public bool EnrichWithThreadId { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether to use the file logger.
    /// </summary>
    public bool UseFileLogger { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether to use the console logger.
    /// </summary>
    public bool UseConsoleLogger { get; set; }

    /// <summary>
    /// Gets or sets the file logger settings.
    /// </summary>
    public FileLoggerSettings FileLoggerSettings { get; set; } = new();

    /// <summary>
    /// Gets or sets the console logger settings.
    /// </summary>
    public ConsoleLoggerSettings ConsoleLoggerSettings { get; set; } = new();
}
