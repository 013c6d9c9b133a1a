/*
 * Contract that returns an icon, looked up by name, as a Base64 string.
 */
namespace Telvedor.GuiComponents.Common.Interfaces;

public interface IResourceService
{
	string GetIconBase64(string iconName);
}
