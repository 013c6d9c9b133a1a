/*
 * Popup kinds; Warning, Information and Error each also have an acknowledgeable variant.
 */
namespace Telvedor.GuiComponents.Common.Interfaces;

public enum PopupTypes
{
	ClearAll,
	Warning,
	AcknowledgeableWarning,
	Information,
	AcknowledgeableInformation,
	Error,
	AcknowledgeableError,
	FatalError,
	Wink
}
