using System.Collections.Generic;

namespace Telvedor.Settings;

/// <summary>
/// Class CustomerSettingsValueContainer.
/// </summary>
public class CustomerSettingsValueContainer
{
    /// <summary>
    /// Initializes a new instance of the <see cref="CustomerSettingsValueContainer"/> class.
    /// </summary>
    public CustomerSettingsValueContainer()
    {
        // The collection starts empty rather than null, but the setter can still assign null.
        this.CustomerSettingsValues = new List<SettingsValue>();
    }

    /// <summary>
    /// Gets or sets the customer settings values.
    /// </summary>
    /// <value>The customer settings values.</value>
    public IEnumerable<SettingsValue> CustomerSettingsValues { get; set; }
}
