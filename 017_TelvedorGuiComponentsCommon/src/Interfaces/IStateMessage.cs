/*
 * Read-only contract for a state message: state, z-index, IP and MAC addresses, and text.
 */
using Telvedor.GuiComponents.Common.Payload.BaseFunctions;

namespace Telvedor.GuiComponents.Common.Interfaces;

public interface IStateMessage
{
	StateEnum SetState { get; }
	int ZIndex { get; }
	string IpAddress { get; }
	string MacAddress { get; }
	string MessageText { get; }
}
