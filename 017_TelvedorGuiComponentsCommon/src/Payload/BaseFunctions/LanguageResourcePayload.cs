/*
 * Carries the current language as a key-to-text dictionary, empty by default.
 */
using System.Collections.Generic;

namespace Telvedor.GuiComponents.Common.Payload.BaseFunctions;

public class LanguageResourcePayload
{
    public Dictionary<string, string> CurrentLanguage = new Dictionary<string, string>();
}
