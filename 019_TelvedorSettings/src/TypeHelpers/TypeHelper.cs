using System;
using Serilog;

namespace Telvedor.Settings.TypeHelpers;

/// <summary>
/// Class TypeHelper.
/// </summary>
public static class TypeHelper
{
    /// <summary>
    /// Determines whether [is primitive or string] [the specified type].
    /// </summary>
    /// <param name="type">The type.</param>
    /// <returns><c>true</c> if [is primitive or string] [the specified type]; otherwise, <c>false</c>.</returns>
    public static bool IsPrimitiveOrString(Type type)
    {
        // Every value type counts, so enums, structs and DateTime are treated as primitive here.
        return type.IsValueType || type == typeof(string);
    }

    /// <summary>
    /// Determines whether [is collection of primitives or strings] [the specified type].
    /// </summary>
    /// <param name="type">The type.</param>
    /// <returns><c>true</c> if [is collection of primitives or strings] [the specified type]; otherwise, <c>false</c>.</returns>
    public static bool IsCollectionOfPrimitivesOrStrings(Type type)
    {
        // The lookup is by the non-generic name ICollection. A collection that implements only the
        // generic ICollection<T> does not match.
        if (type.GetInterface("ICollection") != null )
        {
            // Arrays use their element type; otherwise the first generic argument is used. A
            // non-generic collection throws here, and the caller catches it.
            return IsPrimitiveOrString(type.GetElementType() ?? type.GenericTypeArguments[0]);
        }

        return false;
    }

    /// <summary>
    /// Determines whether [is primitive or collection of primitives] [the specified type].
    /// </summary>
    /// <param name="type">The type.</param>
    /// <returns><c>true</c> if [is primitive or collection of primitives] [the specified type]; otherwise, <c>false</c>.</returns>
    public static bool IsPrimitiveOrCollectionOfPrimitives(this Type type)
    {
        try
        {
            return IsPrimitiveOrString(type) || IsCollectionOfPrimitivesOrStrings(type);
        }
        catch (Exception ex)
        {
            // A type that cannot be checked is reported as not primitive instead of throwing.
            Log.Error(ex, "Cannot verify type of {type}", type);
            return false;
        }
    }
}
