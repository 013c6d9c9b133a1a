using System.ComponentModel;

namespace Framework.Common.Extensions;

public static class EnumExtensions
{
    /// <summary>
    /// The text of the member's <see cref="DescriptionAttribute"/>, or the member's name when it has none.
    /// </summary>
    public static string GetDescription(this Enum value)
    {
        var field = value.GetType().GetField(value.ToString());
        var attribute = field?.GetCustomAttributes(typeof(DescriptionAttribute), false).OfType<DescriptionAttribute>().FirstOrDefault();
        return attribute?.Description ?? value.ToString();
    }
}
