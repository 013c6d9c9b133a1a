/*
 * Declares the GUI-side NFC contract: an enabled flag with its change event, login mode, manager
 * state and current tag data.
 */
using System;
using System.Collections.Generic;
using Telvedor.Common.Nfc;
using Telvedor.GuiComponents.Common.Types.Nfc;

namespace Telvedor.GuiComponents.Common.Interfaces;

public interface INfcGuiController
{
	event EventHandler? NfcEnabledChanged;
	bool NfcEnabled { get; set; }
	string NfcLoginMode { get; set; }
	/// <summary>
	/// Info text comes back as a list of lines, keyed either by manager state or by error key.
	/// </summary>
	List<string> GetInfoText(NfcManagerState state);
	List<string> GetInfoText(string errorKey);
	NfcManagerState NfcManagerState { get; set; }
	void SetNfcEnabled(bool enabled);
	NfcTagData? NfcTagData { get; set; }
}
