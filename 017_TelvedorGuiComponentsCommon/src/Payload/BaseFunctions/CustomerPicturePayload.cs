/*
 * Holds one customer picture string and a list of logo strings, both empty rather than null by
 * default.
 */
using System.Collections.Generic;

namespace Telvedor.GuiComponents.Common.Payload.BaseFunctions;

public class CustomerPicturePayload
{
    public string CustomerPicture { get; set; } = string.Empty;

    public List<string> CustomerLogos { get; set; } = new List<string>();
}
