/*
 * Stacking levels, where a higher value ranks above a lower one, so Wink (1100) outranks Restart
 * (1050).
 */
namespace Telvedor.GuiComponents.Common.Types;

public enum Zindex
{
	None,
	Warning = 1010,
	Error = 1020,
	FatalError = 1030,
	ApplicationError = 1040,
	Restart = 1050,
	Wink = 1100
}
