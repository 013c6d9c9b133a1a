using System;

namespace Telvedor.Common.DidRom.DescriptorTypes;

/// <summary>
/// Event Descriptor class that implements all required fields of the event descriptor
/// </summary>
public class EventDescriptor
{
    /// <summary>
    /// Type of the event. 
    /// </summary>
    public string Type { get; set; } = "Test";

    /// <summary>
    /// Title of the event. Title should be self-descriptiv (e.g. GuiRevised, Cable problem) 
    /// </summary>
    public string Title { get; set; } = String.Empty;

    /// <summary>
    /// Date of the event
    /// </summary>
    public DateTime Date { get; set; } = DateTime.Now;

    /// <summary>
    /// optional description of the event. If no optional description is provided, set default to string empty.
    /// </summary>
    public string Description { get; set; } = String.Empty;

    /// <summary>
    /// Parameterless constructor keeps the defaults: Type "Test", empty Title and Description, and
    /// Date taken from the local clock at construction time.
    /// </summary>
    public EventDescriptor()
    {
    }

    /// <summary>
    /// Copy Constructor
    /// </summary>
    public EventDescriptor(EventDescriptor copyObject)
    {
        // All four members are strings or a DateTime value, so copying the references is enough
        // for the copy to stay independent of the source.
        Type = copyObject.Type;
        Title = copyObject.Title;
        Date = copyObject.Date;
        Description = copyObject.Description;
    }
}
