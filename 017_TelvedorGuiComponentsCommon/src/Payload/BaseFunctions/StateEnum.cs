/*
 * Values for the state a state message sets, including ClearFatalError.
 */
namespace Telvedor.GuiComponents.Common.Payload.BaseFunctions;

public enum StateEnum
{
	Off,
	Warn,
	Error,
	Information,
	Wink,
	FatalError,
	ClearFatalError
}
