/*
 * Exposes a relative icon resource path, "Resources" joined with "Icons" by Path.Combine, computed
 * once when the type initializes.
 */
using System.IO;

namespace Telvedor.GuiComponents.Common
{
    public static class LocalConstants
    {
        private static string IconPath()
        {
            var iconPath = Path.Combine("Resources", "Icons");

            return iconPath;
        }

        public static string IconResourcePath { get; } = IconPath();
    }
}
