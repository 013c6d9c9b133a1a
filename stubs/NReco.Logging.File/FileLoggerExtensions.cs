// Stands in for the NReco.Logging.File package (ILoggingBuilder.AddFile), which is not served.
// The "File" settings of the given section are handed on to Serilog's file sink.

using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;
using Serilog;
using Serilog.Events;

namespace NReco.Logging.File;

public static class FileLoggerExtensions
{
    /// <summary>
    /// Adds a file logger configured from the "File" subsection of the given section:
    /// Path (required), Append (default true), MinLevel (default Trace), FileSizeLimitBytes and
    /// MaxRollingFiles (0 means no limit). The "LogLevel" filters of the host's Logging section
    /// apply as for any other provider.
    /// </summary>
    public static ILoggingBuilder AddFile(this ILoggingBuilder builder, IConfiguration configuration)
    {
        var fileSection = configuration.GetSection("File");
        var path = fileSection.GetValue<string>("Path");
        if (string.IsNullOrEmpty(path))
            return builder;

        var minLevel = fileSection.GetValue("MinLevel", LogLevel.Trace);
        var sizeLimit = fileSection.GetValue<long>("FileSizeLimitBytes");
        var maxFiles = fileSection.GetValue<int>("MaxRollingFiles");

        // Without Append the file of a previous run is started anew.
        if (!fileSection.GetValue("Append", true) && System.IO.File.Exists(path))
            System.IO.File.Delete(path);

        var logger = new LoggerConfiguration()
            .MinimumLevel.Is(ToSerilogLevel(minLevel))
            .WriteTo.File(path,
                outputTemplate: "{Timestamp:yyyy-MM-dd HH:mm:ss.fff} [{Level:u3}] {SourceContext}: {Message:lj}{NewLine}{Exception}",
                fileSizeLimitBytes: sizeLimit > 0 ? sizeLimit : null,
                rollOnFileSizeLimit: sizeLimit > 0,
                retainedFileCountLimit: maxFiles > 0 ? maxFiles : null)
            .CreateLogger();

        builder.AddSerilog(logger, dispose: true);
        return builder;
    }

    private static LogEventLevel ToSerilogLevel(LogLevel level) => level switch
    {
        LogLevel.Trace => LogEventLevel.Verbose,
        LogLevel.Debug => LogEventLevel.Debug,
        LogLevel.Information => LogEventLevel.Information,
        LogLevel.Warning => LogEventLevel.Warning,
        LogLevel.Error => LogEventLevel.Error,
        _ => LogEventLevel.Fatal,
    };
}
