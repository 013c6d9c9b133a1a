/*
 * Image formats a value can be tagged with; None is the default.
 */
namespace Artemis.GuiComponents.Common.DataModels
{
    public enum ImageType
    {
        None,
        Png,
        Jpg,
        Svg
    }
}
