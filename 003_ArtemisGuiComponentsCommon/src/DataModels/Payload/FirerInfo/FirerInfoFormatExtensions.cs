/*
 * Joins a user group and class into one display string.
 */
namespace Artemis.GuiComponents.Common.DataModels.Payload.FirerInfo;

public static class FirerInfoFormatExtensions
{
    /// <summary>
    /// Returns "group / class", so ("A", null) gives "A / " and (null, "B") gives " / B". It
    /// returns empty only when both inputs are null or empty.
    /// </summary>
    public static string FormatUserGroupClassName(string userGroup, string userClass)
    {
        var groupSafe = string.IsNullOrEmpty(userGroup) ? string.Empty : userGroup;
        var classSafe = string.IsNullOrEmpty(userClass) ? string.Empty : userClass;

        if (string.IsNullOrEmpty(groupSafe) && string.IsNullOrEmpty(classSafe))
        {
            return string.Empty;
        }

        return $"{groupSafe} / {classSafe}";
    }
}
