using Microsoft.Extensions.Configuration;
using Serilog;
using System.IO;

namespace Telvedor.Settings;

/// <summary>
/// Class SettingsPathCollection.
/// </summary>
public class SettingsPathCollection
{
    
/// <summary>
    /// Gets the settings root.
    /// </summary>
    /// <value>The settings root.</value>
    public string SettingsRoot { get; private set; }

    /// <summary>
    /// Gets the customer settings root.
    /// </summary>
    /// <value>The customer settings root.</value>
    public string CustomerSettingsRoot { get; private set; }

    /// <summary>
    /// Gets the log settings root.
    /// </summary>
    /// <value>The log settings root.</value>
    public string LogSettingsRoot { get; private set; }

    /// <summary>
    /// Gets the customer log settings root.
    /// </summary>
    /// <value>The customer log settings root.</value>
    public string CustomerLogSettingsRoot { get; private set; }

    /// <summary>
    /// Initializes a new instance of the <see cref="SettingsPathCollection"/> class.
    /// </summary>
    /// <param name="settingsRoot">The settings root.</param>
    /// <param name="customerSettingsRoot">The customer settings root.</param>
    /// <param name="logSettingsRoot">The log settings root.</param>
    /// <param name="customerLogSettingsRoot">The customer log settings root.</param>
    public SettingsPathCollection(string settingsRoot, string customerSettingsRoot, string logSettingsRoot, string customerLogSettingsRoot)
    {
        SettingsRoot = settingsRoot;
        CustomerSettingsRoot = customerSettingsRoot;
        LogSettingsRoot = logSettingsRoot;
        CustomerLogSettingsRoot = customerLogSettingsRoot;
    }

    /// <summary>
    /// Gets a value indicating whether this <see cref="SettingsPathCollection"/> is valid.
    /// </summary>
    /// <value><c>true</c> if valid; otherwise, <c>false</c>.</value>
    public bool Valid
    {
        get
        {
            if (string.IsNullOrEmpty(SettingsRoot)) return false;
            if (string.IsNullOrEmpty(CustomerSettingsRoot)) return false;
            if (string.IsNullOrEmpty(LogSettingsRoot)) return false;
            if (string.IsNullOrEmpty(CustomerLogSettingsRoot)) return false;

            return true;
        }
    }

    
/// <summary>
    /// Gets the settings path collection from application settings.
    /// </summary>
    /// <param name="args">The arguments.</param>
    /// <returns>SettingsPathCollection.</returns>
    public static SettingsPathCollection GetSettingsPathCollectionFromAppSettings(string[] args = null)
    {
        var configurationBuilder = new ConfigurationBuilder();
        // The file is looked for in the application folder, where the configuration builder reads
        // it from.
        var configurationFile = new FileInfo(Path.Combine(AppContext.BaseDirectory, "appsettings.json"));
        if (!configurationFile.Exists)
        {
            Log.Error("appsettings.json can not be found. The initialization will return an invalid SettingsPathCollection");
        }

        // The file is added as optional, so when it is missing Build still succeeds and all roots
        // come back empty, which makes Valid false.
        configurationBuilder.AddJsonFile(configurationFile.FullName, true);

        if (args != null)
        {
            // Command-line arguments are added after the JSON file, so they override its values.
            configurationBuilder.AddCommandLine(args);
        }

        var configurationRoot = configurationBuilder.Build();

        var settingsRoot = configurationRoot["settingsRoot"];
        var settingsRootPath = string.Empty;
        if (!string.IsNullOrEmpty(settingsRoot))
        {
            // Relative paths are resolved against the current working directory at this call.
            // Empty values stay empty instead of becoming the current directory.
            settingsRootPath = Path.GetFullPath(settingsRoot);
        }

        var customerSettingsRoot = configurationRoot["customerSettingsRoot"];
        var customerSettingsRootPath = string.Empty;
        if (!string.IsNullOrEmpty(customerSettingsRoot))
        {
            customerSettingsRootPath = Path.GetFullPath(customerSettingsRoot);
        }

        var logSettingsRoot = configurationRoot["logSettingsRoot"];
        var logSettingsRootPath = string.Empty;
        if (!string.IsNullOrEmpty(logSettingsRoot))
        {
            logSettingsRootPath = Path.GetFullPath(logSettingsRoot);
        }

        var customerLogSettingsRoot = configurationRoot["customerLogSettingsRoot"];
        var customerLogSettingsRootPath = string.Empty;
        if (!string.IsNullOrEmpty(customerLogSettingsRoot))
        {
            customerLogSettingsRootPath = Path.GetFullPath(customerLogSettingsRoot);
        }

        Log.Information("SettingsRoot: {SettingsRoot}", settingsRootPath);
        Log.Information("CustomerSettingsRoot: {CustomerSettingsRoot}", customerSettingsRootPath);
        Log.Information("LogSettingsRoot: {LogSettingsRoot}", logSettingsRootPath);
        Log.Information("CustomerLogSettingsRoot: {CustomerLogSettingsRoot}", customerLogSettingsRootPath);

        // No check is made that these directories exist; callers should test Valid, which only
        // checks for empty strings.
        return new SettingsPathCollection(settingsRootPath, customerSettingsRootPath, logSettingsRootPath, customerLogSettingsRootPath);
    }
    
    /// <summary>
    /// Create an empty and invalid SettingsPathCollection.
    /// </summary>
    /// <returns>An empty and invalid SettingsPathCollection.</returns>
    public static SettingsPathCollection CreateEmptyAndInvalidSettingsPathCollection()
    {
        return new SettingsPathCollection(string.Empty, string.Empty, string.Empty, string.Empty);
    }
}
