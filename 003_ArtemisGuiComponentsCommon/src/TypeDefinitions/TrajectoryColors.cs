/*
 * Colour names as plain strings for trajectory lines, in basic and dark variants plus two grays
 * and a light gray. The dark and light values use camelCase, such as "darkRed", so callers must
 * pass them exactly as written.
 */
namespace Artemis.GuiComponents.Common.TypeDefinitions
{
    public static class TrajectoryColors
    {
        /// <summary>
        /// Get-only static properties, so callers can read these values but not reassign them.
        /// </summary>
        public static string White { get; } = "white";
        public static string Black { get; } = "black";

        public static string Red { get; } = "red";
        public static string DarkRed { get; } = "darkRed";

        public static string Grenn { get; } = "green";
        public static string DarkGreen { get; } = "darkGreen";

        public static string Blue { get; } = "blue";
        public static string DarkBlue { get; } = "darkBlue";

        public static string Cyan { get; } = "cyan";
        public static string DarkCyan { get; } = "darkCyan";

        public static string Magenta { get; } = "magenta";
        public static string DarkMagenta { get; } = "darkMagenta";

        public static string Yellow { get; } = "yellow";
        public static string DarkYellow { get; } = "darkYellow";

        public static string Gray { get; } = "gray";
        public static string DarkGray { get; } = "darkGray";
        public static string LigthGray { get; } = "lightGray";
    }
}
