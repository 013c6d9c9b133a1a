using System;

namespace ResourceServer.Common.Attributes;

public class IdAttribute : Attribute
{
    /// <summary>
    /// Returns the Guid Id of the target
    /// </summary>
    public Guid Id { get; set; }
    /// <summary>
    /// Guid.Parse throws on a malformed string when the attribute is read through reflection.
    /// </summary>
    public IdAttribute(string id)
    {
        Id = Guid.Parse(id);
    }
}
