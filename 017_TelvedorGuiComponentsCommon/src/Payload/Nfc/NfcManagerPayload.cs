/*
 * Reports NFC manager status: a state, a list of manager infos (each an icon state plus text), an
 * action information string and the tag data. The list, string and tag data are non-null by
 * default.
 */
using System.Collections.Generic;

using Telvedor.Common.Nfc;
using Telvedor.GuiComponents.Common.Types.Nfc;

namespace Telvedor.GuiComponents.Common.Payload.Nfc;

public class NfcManagerPayload
{
    public NfcManagerState NfcManagerState { get; set; }

    public List<ManagerInfo> ManagerInfos { get; set; } = new List<ManagerInfo>();

    public string ActionInformation { get; set; } = string.Empty;

    public NfcTagData NfcTagData { get; set; } = new NfcTagData();
}
