using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Serilog;

namespace Telvedor.Settings.LogSettings;

/// <summary>
    /// The file logger settings.
    /// </summary>
    public class FileLoggerSettings
    {
        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        public string Name { get; set; } = "File";

        /// <summary>
        /// Gets or sets the path.
        /// </summary>
        /// <remarks>Make sure this is a valid filePath</remarks>
        public string Path { get; set; }
        
        /// <summary>
        /// Gets or sets the rolling interval to define creation of log files.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public RollingInterval RollingInterval { get; set; }

        /// <summary>
        /// Gets or sets the retained file count limit.
        /// </summary>
        public int RetainedFileCountLimit { get; set; }
        
        /// <summary>
        /// Gets or sets the file size limit in Bytes.<br/>
        /// 10_485_760 --> 10 Megabytes.<br/>
        /// 104_857_600 --> 100 Megabytes.<br/>
        /// 1_073_741_824 --> 1 Gigabyte.<br/>
        /// </summary>
        public int FileSizeLimitBytes { get; set; }
        
        /// <summary>
        /// Gets or sets a value indicating whether the rolling interval should also be a roll over of a file size limit.
        /// </summary>
        public bool RollOnFileSizeLimit { get; set; }
    }
