/*
 * Gathers shared string constants: service application identifiers, group and UI name prefixes,
 * service and device group suffixes, a register command and dotted setting keys. Because each
 * value is const, it is copied into callers at compile time, so other assemblies keep an old value
 * until they are rebuilt.
 */
using static RangeConfigurator.Common.Enums.Enums;

namespace RangeConfigurator.Common.Constants
{
    public static class Constants
    {
        //SERVICES
        public const string Ls2550Service = "ls2550.application";
        public const string LaneScoreboardService = "lanescoreboard.application";
        public const string Bd95Service = "bd95.application";
        public const string StyxLonConverterService = "styxlonconverter.application";
        public const string TcuService = "tcu.application";
        public const string RunningTargetService = "runningtargetcontrol.application";

        //Group Prefixes
        public const string LanePrefix = "Lane_";
        /// <summary>
        /// These three prefixes spell the same text as the members of Enums.WizardGroupPrefixes, so
        /// the two stay in step only if both are changed together.
        /// </summary>
        public const string LonSegmentPrefix = "LonSegment_";
        public const string TCUGroupPrefix = "TcuGroup_";

        //UI Prefixes
        public const string DistanceIndexPrefix = "DistanceIndex.";
        public const string DistancePrefix = "Distance.";

        //Suffixes for Service and Device group
        public const string ServiceGroupNameSuffix = ".Service";
        public const string DeviceGroupNameSuffix = ".Device";

        public const string ClientRegisterCommand = "register";

        // Setting names
        public const string RangeServicesTokenSettingName = "RangeConfiguratorSettings.RangeServicesToken";
        public const string RangeTypeSettingName = "RangeConfiguratorSettings.RangeType";
        public const string KeyMacAddressSettingName = "RangeConfiguratorSettings.KeyMacAddress";
        public const string VendorThemeSettingName = "VendorThemeSettings.VendorTheme";
    }
}
