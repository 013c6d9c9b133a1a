/*
 * Error kinds a device can report; None is the zero value and default.
 */
namespace Artemis.GuiComponents.Common.DataModels.Payload
{
    public enum ErrorTypesFromDevice
    {
        None,
        FatalError,
        Error,
        Warning,
        Acknowledgeable
    }
}
