/*
 * Carries a list of flag strings, empty by default.
 */
using System.Collections.Generic;

namespace Telvedor.GuiComponents.Common.Payload.BaseFunctions;

public class FlagListPayload
{
    public List<string> FlagList { get; set; } = new List<string>();
}
