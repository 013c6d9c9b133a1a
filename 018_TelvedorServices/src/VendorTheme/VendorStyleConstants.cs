/*
 * Builds the relative paths of vendor style files, per-vendor picture folders and the color
 * definitions file, all rooted at the Styles directory with the platform separator. StylePaths and
 * VendorImageDirs are recomputed as new lists on each access.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Telvedor.Services.VendorTheme
{
    public static class VendorStyleConstants
    {
        public static string StyleDir { get; } = "Styles" + Path.DirectorySeparatorChar;
        private static IEnumerable<string> VendorDirs { get; } = new List<string>
        {
            Vendor.Bravorio.ToString().ToLower(),
            Vendor.Polytronic.ToString().ToLower(),
            Vendor.Meyton.ToString().ToLower(),
            Vendor.Oris.ToString().ToLower(),
            Vendor.BravorioMilitary.ToString().ToLower()
        };
        public static List<string> StyleFiles
        {
            get;
        } = new List<string> { "siusstyle.json", "polytronicstyle.json", "meytonstyle.json", "orisstyle.json", "siusmilitarystyle.json" };
        public static List<string> StylePaths => StyleFiles.Select(f => (StyleDir + f)).ToList();

        /// <summary>
        /// For Vendor.Meyton this gives Styles/Pictures/meyton/ on a '/' platform, with a trailing
        /// separator so file names can be appended directly.
        /// </summary>
        public static List<string> VendorImageDirs => VendorDirs.Select(f => $"{PictureDir}{f}{Path.DirectorySeparatorChar}").ToList();

        /// <summary>
        /// Initialized after StyleDir in declaration order, which it depends on.
        /// </summary>
        public static string PictureDir { get; } = StyleDir + "Pictures" + Path.DirectorySeparatorChar;
        public static string ColorDefinitionsFile { get; } = StyleDir + "colordefinitions.json";
        public static string BackgroundPicture = "BackgroundPicture";
        public static string SplashScreenPicture= "SplashScreenPicture";
    }
}
