using System.Collections.Generic;

namespace Telvedor.Common.DidRom.DescriptorTypes;

/// <summary>
/// Hardware Descriptor class that implements all required fields of the hardware descriptor
/// </summary>
public class HardwareDescripor
{
    /// <summary>
    /// Version of the schemata on which this artifact is based. The version should follow the
    /// convention YYYY.<release-number>.<patch-number> so that the first three digits make up
    /// the release and the last one is the patch e.g. 2021.1.1
    /// </summary>
    public string TelvedorSchemaVersion { get; set; } = string.Empty;

    /// <summary>
    /// The device id of the device. Each individual device gets the device id assigned during production.
    /// </summary>
    public string DeviceId { get; set; } = string.Empty;

    /// <summary>
    /// The serial number of the device. This is the serial number of the hardware.
    /// </summary>
    public string SerialNumber { get; set; } = string.Empty;

    /// <summary>
    /// List of all events that occured for the device during life-time.
    /// </summary>
    public List<EventDescriptor> EventLog { get; set; } = new List<EventDescriptor>();

    /// <summary>
    /// List of all hardware components that are installed within the device
    /// </summary>
    public List<ComponentDescriptor> Components { get; set; } = new List<ComponentDescriptor>();

    /// <summary>
    /// Parameterless constructor leaves all strings empty and both lists empty but not null, so
    /// callers can iterate or add without a null check.
    /// </summary>
    public HardwareDescripor()
    {
    }

    /// <summary>
    /// Copy Constructor
    /// </summary>
    public HardwareDescripor(HardwareDescripor copyObject)
    {
        TelvedorSchemaVersion = copyObject.TelvedorSchemaVersion;
        DeviceId = copyObject.DeviceId;
        SerialNumber = copyObject.SerialNumber;

        // Fresh lists are created so that adding to or removing from the copy's logs never changes
        // the source lists.
        EventLog = new List<EventDescriptor>();
        Components = new List<ComponentDescriptor>();

        // Copy all entries of EventLog and Components instead of referencing them
        foreach (EventDescriptor e in copyObject.EventLog)
        {
            // Each event is copied through its own copy constructor, so editing an entry in the
            // copy leaves the source entry unchanged.
            EventLog.Add(new EventDescriptor(e));
        }

        foreach (ComponentDescriptor s in copyObject.Components)
        {
            // Components are copied the same way; how deep this goes depends on the
            // ComponentDescriptor copy constructor.
            Components.Add(new ComponentDescriptor(s));
        }
    }
}
