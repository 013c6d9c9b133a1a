using System;
using Framework.Common.Extensions;
using System.ComponentModel;

namespace ResourceServer.Common.Extentions;

public static class EnumExtensions
{
    /// <summary>
    /// Gets the description, or the default value of no description is attached
    /// </summary>
    public static string GetDescriptionOrDefault(this Enum value)
    {
        return value == null ? null : value.GetDescription();
    }

    /// <param name="description">The description of the enum value to be retrived</param>
    /// <typeparam name="T">The enum type</typeparam>
    /// <returns>Return the enum value which has the given Description attribute, or null if no enum found</returns>
    public static T? GetEnumFromDescription<T>(this string description) where T : struct, Enum
    {
        // The first member whose first Description equals the text wins. The match is exact and
        // case-sensitive.
        foreach (var @enum in Enum.GetValues(typeof(T)))
        {
            var attributes =
                (DescriptionAttribute[])@enum.GetType().GetField(@enum.ToString()).GetCustomAttributes(typeof(DescriptionAttribute), false);
            if (attributes != null && attributes.Length > 0 && attributes[0].Description == description)
            {
                return (T)@enum;
            }
        }

        // Null also covers a null description when every member has a Description attribute.
        return null;
    }
}
