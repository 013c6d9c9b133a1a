/*
 * Lists service identifier strings as const values, grouped by comments into device, misc,
 * external and unknown services. All but one follow the pattern of a lowercase name plus
 * .application, and StyxUnifiMonitor has no suffix.
 */
namespace RangeConfigurator.Common.ServiceNamingConventions
{
    public static class ServiceNames
    {
        public const string Ls10Service = "laserscore10m.application";
        public const string Hs10Service = "hybridscore10m.application";
        /// <summary>
        /// Ls2550Service, LaneScoreboardService, Bd95Service, StyxLonConverterService and
        /// TcuService repeat the exact strings of the same-named constants in Constants, so the two
        /// copies match only while they are edited together.
        /// </summary>
        public const string Ls2550Service = "ls2550.application";
        public const string PopupMotorService = "popupmotor.application";
        public const string FriendFoeTargetService = "friendfoetarget.application";
        public const string LonTargetService = "lontarget.application";
        public const string TargetLifterService = "targetlifter.application";
        public const string TargetChangerMotorService = "targetchangermotor.application";
        public const string TargetChangerLiteService = "targetchangerlite.application";
        /// <summary>
        /// The string starts with 6302, while the constant's name puts the number last.
        /// </summary>
        public const string TargetChanger6302Service = "6302targetchanger.application";
        public const string AcousticEyeService = "acousticeye.application";
        public const string AcousticBarService = "acousticbar.application";
        public const string AcousticFrameService = "acousticframe.application";

        /// <summary>
        /// The shot sensor constants drop the Service ending from their names, but their values
        /// still end in .application.
        /// </summary>
        public const string SonicShotSensor = "sonicshotsensor.application";
        public const string DualShotSensor = "dualshotsensor.application";
        public const string TunnelShotSensor = "tunnelshotsensor.application";
        public const string Mk2ShotSensor = "mk2shotsensor.application";
        public const string PortableShotSensor = "portableshotsensor.application";

        //Misc Services
        public const string LaneScoreboardService = "lanescoreboard.application";
        public const string RangeScoreboardService = "rangescoreboard.application";
        public const string Bd95Service = "bd95.application";
        public const string StyxLonConverterService = "styxlonconverter.application";
        public const string TcuService = "tcu.application";
        /// <summary>
        /// Constants.RunningTargetService holds this same string under a different name.
        /// </summary>
        public const string RunningTargetControlService = "runningtargetcontrol.application";
        public const string RunningTargetMotorService = "runningtargetmotor.application";
        public const string TvGatewayService = "tvgateway.application";
        public const string RangeControlStationService = "rangecontrolstation.application";

        //External Services
        public const string AthleteMonitorService = "athletemonitor.application";
        public const string WatchtowerApplicationService = "watchtower.application";
        public const string ScattAdminClientService = "scattadminclient.application";

        //Unknown Services
        public const string StyxUnifiMonitor = "styxunifimonitor";
        /// <summary>
        /// Plt2Service keeps the .application suffix even though it sits under the unknown heading.
        /// </summary>
        public const string Plt2Service = "plt2.application";
    }
}
