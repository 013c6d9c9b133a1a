/*
 * Reads one attribute of a requested type from the field that declares an enum value.
 */
using System;
using System.Linq;

namespace ResourceServer.Common.Extentions;

public static class AttributeExtensions
{
    /// <summary>
    /// Gets the custom attributes, from an Enum
    /// </summary>
    public static TAttribute GetCustomAttribute<TAttribute>(this Enum value) where TAttribute : Attribute
    {
        var type = value.GetType();
        // An undefined value such as (Gender)5 gives a null name, and GetField then throws.
        var name = Enum.GetName(type, value);
        // SingleOrDefault returns null when the field lacks the attribute and throws when it
        // carries more than one.
        return type.GetField(name)
            .GetCustomAttributes(false)
            .OfType<TAttribute>()
            .SingleOrDefault();
    }
}
