namespace Telvedor.Settings.Models;

/// <summary>
/// Class JsonChanges.
/// </summary>
internal class JsonChanges
{
    /// <summary>
    /// Gets or sets the setting.
    /// </summary>
    /// <value>The setting.</value>
    public string Setting { get; set; }

    /// <summary>
    /// Gets or sets the old value.
    /// </summary>
    /// <value>The old value.</value>
    public object OldValue { get; set; }

    /// <summary>
    /// Gets or sets the new value.
    /// </summary>
    /// <value>The new value.</value>
    public object NewValue { get; set; }
}
