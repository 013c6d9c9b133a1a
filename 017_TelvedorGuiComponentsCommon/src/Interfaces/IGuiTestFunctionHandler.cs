/*
 * Contract for holding a flag-list payload, signalling its changes through an event, and sending a
 * flag list as a test.
 */
using System;
using Telvedor.GuiComponents.Common.Payload.BaseFunctions;

namespace Telvedor.GuiComponents.Common.Interfaces;

public interface IGuiTestFunctionHandler
{
	FlagListPayload? FlagListPayload { get; set; }
	event EventHandler<FlagListPayload>? FlagListPayloadChanged;
	void SendFlagListTest(FlagListPayload flagListPayload);
}
