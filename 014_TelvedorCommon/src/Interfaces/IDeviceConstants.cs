namespace Telvedor.Common.Interfaces;

/// <summary>
/// Names and paths used to locate and run the GUI and application processes on a device.
/// </summary>
public interface IDeviceConstants
{
    /// <summary>
    /// GuiName can be used for debugging the Telvedor devices mainly writing it to console.
    /// </summary>
    string GuiName { get; set; }

    /// <summary>
    /// Name of the executable that is used to run the GUI process
    /// </summary>
    string GuiExecName { get; set; }

    /// <summary>
    /// Path of where the GUI executable is located on the hard drive
    /// </summary>
    string GuiExecPath { get; set; }

    /// <summary>
    /// In case a printer is connected, this is the device id where the printer is located
    /// </summary>
    string PrinterDevice { get; set; }

    /// <summary>
    /// The application exe name.
    /// </summary>
    string ApplicationExeName { get; set; }
}
