/*
 * Contract for showing either a restart message or an info message.
 */
namespace Telvedor.GuiComponents.Common.Interfaces;

public interface ISystemMessageGuiHandler
{
	void ShowRestartMessage(string restartMessage);
	void ShowInfoMessage(string infoMessage);
}
