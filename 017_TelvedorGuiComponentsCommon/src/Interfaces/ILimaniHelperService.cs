/*
 * Contract for requesting a restart, given a delay in milliseconds and a popup text.
 */
namespace Telvedor.GuiComponents.Common.Interfaces;

public interface ILimaniHelperService
{
	void RestartWithInformation(int delayinms, string popupText);
}
