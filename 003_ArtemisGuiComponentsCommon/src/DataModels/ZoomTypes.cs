/*
 * Zoom modes; None is the zero value and the default.
 */
namespace Artemis.GuiComponents.Common.DataModels
{
    public enum ZoomTypes
    {
        None,
        FactorList,
        Auto,
        Fix
    }
}
