namespace Telvedor.Settings.LogSettings;

/// <summary>
    /// The console logger settings.
    /// </summary>
    public class ConsoleLoggerSettings
    {
        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        public string Name { get; set; } = "Console";
    }
