/*
 * Pairs an NFC icon state with info text, where InfoText is a public field rather than a property.
 */
namespace Telvedor.GuiComponents.Common.Types.Nfc;

public class ManagerInfo
{
    public NfcIconState NfcIconState { get; set; }

    public string InfoText = string.Empty;
}
