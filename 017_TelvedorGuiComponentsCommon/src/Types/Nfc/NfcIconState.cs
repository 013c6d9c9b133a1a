/*
 * Icon states: not shown, or shown as item available or not available.
 */
namespace Telvedor.GuiComponents.Common.Types.Nfc;

public enum NfcIconState
{
	NoDisplay,
	ItemAvailable,
	ItemNotAvailable
}
