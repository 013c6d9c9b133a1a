namespace Telvedor.Settings;

/// <summary>
/// Class SettingsValue.
/// </summary>
public class SettingsValue
{
    /// <summary>
    /// Gets or sets the key.
    /// </summary>
    /// <value>The key.</value>
    public string Key { get; set; }

    /// <summary>
    /// Gets or sets the value.
    /// </summary>
    /// <value>The value.</value>
    public object CustomerValue { get; set; }
}
