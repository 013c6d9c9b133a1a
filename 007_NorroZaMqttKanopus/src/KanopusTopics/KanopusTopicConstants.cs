/*
 * MQTT topic strings are kept as compile-time constants. A const value is copied into every
 * assembly that references it, so changing one means rebuilding those assemblies. Strings ending
 * in a slash act as prefixes, and an appended segment forms a new topic level. Strings without one
 * end at their last level, so anything appended merges into that level's text. Each display's
 * resolution and language topics equal its configuration prefix plus a ConfigConstants segment, so
 * those pairs must change together.
 */
using System.Diagnostics.CodeAnalysis;

namespace NorroZa.Mqtt.Kanopus.KanopusTopics
{
#pragma warning disable CS1591 // Fehlende XML-Kommentare für öffentlich sichtbaren Typ oder Element
    public static class KanopusTopicConstants
    {
        // CU proxy specific topics
        public const string ControlUnitPrintStreamTopic = "cuproxy/printstream/";
        /// <summary>
        /// Shares the control unit proxy root with the neighbouring topics; the trailing slash lets
        /// a further level be appended.
        /// </summary>
        public const string ControlUnitFirerInformationTopic = "cuproxy/firerinformation/";
        public const string ControlUnitStatusTopic = "cuproxy/status/";
        public const string ControlUnitPracticeDataTopic = "cuproxy/practicedata/";
        /// <summary>
        /// Paired with the next topic. The two differ only in the second level, so a barcode with a
        /// check value and one without never arrive on the same topic.
        /// </summary>
        public const string ControlUnitBarCodeWithoutCrcTopic = "cuproxy/barcode/";
        public const string ControlUnitBarCodeWithCrcTopic = "cuproxy/barcodewithcrc/";


        // Legacy:
        public const string LegacyBarcodesUiElementsBd95 = "legacybarcodes/uielements/bd95/";

        /// <summary>
        /// Grouped with the legacy barcode topics, but its first level is triton/input, so a filter
        /// on the legacybarcodes root does not match it.
        /// </summary>
        public const string LegacyBarcodesExportBarcodes = "triton/input/exportbarcodes/";

        public const string LegacyBarcodesBarcodeLibRequest = "legacybarcodes/barcodelibrequest/";

        /// <summary>
        /// Unlike the request prefix above, this string has no trailing slash. An appended segment
        /// would extend the last level instead of adding a new one.
        /// </summary>
        public const string LegacyBarcodesProcessedBarcodeLibAnswer = "legacybarcodes/barcodelibanswer";

        /// <summary>
        /// These ranking outputs share one root that differs from the word in their constant names.
        /// Subscribers must match the string values, not the names.
        /// </summary>
        public const string BravorioRankTvOutputStartlist = "siusrank/tvoutput/startlist";
        public const string BravorioRankTvOutputRanklistFixed = "siusrank/tvoutput/ranklistfixed";
        public const string BravorioRankTvOutputRanklist = "siusrank/tvoutput/ranklist";
        public const string BravorioRankTvOutputRanklistFixedWithRuledOutRanked = "siusrank/tvoutput/ranklistfixedbutruledoutranked";
        public const string BravorioRankTvOutputLiveShotUpdate = "siusrank/tvoutput/liveshotupdate";
        public const string BravorioRankSquadRotationTable = "siusrank/squadrotationtable";
        public const string BravorioRankRoundResult = "siusrank/roundresult";
        /// <summary>
        /// Nothing is inserted between this text and the lane, so appending 3 gives
        /// "siusrank/exerciseviewdata/lane_3".
        /// </summary>
        public const string BravorioRankExerciseViewDataTopicTemplate = "siusrank/exerciseviewdata/lane_"; // concret topic is ...._3 representing lane number
        
        public const string PlaybackTargetReplay = "replay/user/";
        /// <summary>
        /// Lives under its own tvgraphics root, separate from the replay/user prefix above.
        /// </summary>
        public const string TvGraphicsReplayScene = "tvgraphics/replay/scene/";

        public const string ReportingClientRequestTopic = "reporting/clientrequest";
        /// <summary>
        /// Shares the reporting root with the client request topic. A multi-level wildcard on that
        /// root would deliver both.
        /// </summary>
        public const string ReportingProgressUpdateTopic = "reporting/progressupdate";

        /// <summary>
        /// Complete topic under the triton root, next to triton/input used by the barcode export
        /// topic.
        /// </summary>
        public const string TritonPracticeDataFromBravorioRank = "triton/practicedata/siusrank";


        /// <summary>
        /// Base prefix for range scoreboard configuration. Adding ConfigConstants.Resolution gives
        /// "rangescoreboard/configuration/resolution/", which is exactly the next constant.
        /// </summary>
        public const string RangeScoreboardConfiguration = "rangescoreboard/configuration/";
        public const string RangeScoreboardConfigurationResolution = "rangescoreboard/configuration/resolution/";
        public const string RangeScoreboardConfigurationLanguage = "rangescoreboard/configuration/language/";
        public const string RangeScoreboardConfigurationLaneNumberTablePositionMapping = "rangescoreboard/configuration/tablemapping/";
        /// <summary>
        /// The extra styxcompetition level sits before configuration, so this topic is not under
        /// the configuration prefix above.
        /// </summary>
        public const string RangeScoreboardConfigurationStyxCompetition = "rangescoreboard/styxcompetition/configuration/";
        public const string RangeScoreboardMainHeader = "rangescoreboard/mainheader/";
        public const string RangeScoreboardNoneScreen = "rangescoreboard/none/";
        /// <summary>
        /// A multi-level wildcard filter on this prefix would also match the welcome, schedule and
        /// countdown topics that extend it.
        /// </summary>
        public const string RangeScoreboardPreCompetition = "rangescoreboard/precompetition/";
        public const string RangeScoreboardPreCompetitionWelcome = "rangescoreboard/precompetition/welcome/";
        public const string RangeScoreboardPreCompetitionSchedule = "rangescoreboard/precompetition/schedule/";
        public const string RangeScoreboardPreCompetitionCountdown = "rangescoreboard/precompetition/countdown/";
        /// <summary>
        /// Parent prefix of the startlist, presentation, rank list and records topics below, so a
        /// multi-level wildcard on it delivers all of them.
        /// </summary>
        public const string RangeScoreboardCompetition = "rangescoreboard/competition/";
        public const string RangeScoreboardStartlist = "rangescoreboard/competition/startlist/";
        public const string RangeScoreboardPresentationAthlete = "rangescoreboard/competition/presentationathlete/";
        public const string RangeScoreboardPresentationTeam = "rangescoreboard/competition/presentationteam/";
        public const string RangeScoreboardRankList = "rangescoreboard/competition/ranklist/";
        public const string RangeScoreboardRankListTeam = "rangescoreboard/competition/ranklistteam/";
        public const string RangeScoreBoardRecordsBroken = "rangescoreboard/competition/recordsbroken/";
        /// <summary>
        /// Prefix that every FromBravorioRank topic after it extends. Those topics have no trailing
        /// slash and end at their own level.
        /// </summary>
        public const string RangeScoreboardMessageFromBravorioRank = "rangescoreboard/siusrank/";
        public const string RangeScoreboardMainHeaderFromBravorioRank = "rangescoreboard/siusrank/mainheader";
        public const string RangeScoreboardStartlistFromBravorioRank = "rangescoreboard/siusrank/startlist";
        public const string RangeScoreboardRankListFromBravorioRank = "rangescoreboard/siusrank/ranklist";
        public const string RangeScoreboardRankListTeamFromBravorioRank = "rangescoreboard/siusrank/ranklistteam";
        public const string RangeScoreboardPresentationAthleteFromBravorioRank = "rangescoreboard/siusrank/presenationathlete";
        public const string RangeScoreboardPresentationTeamFromBravorioRank = "rangescoreboard/siusrank/presentationteam";
        public const string RangeScoreboardWelcomeScreenFromBravorioRank = "rangescoreboard/siusrank/welcomescreen";        
        public const string RangeScoreboardCeremonyBeforeCeremonyFromBravorioRank = "rangescoreboard/siusrank/beforeceremony"; 
        public const string RangeScoreboardCeremonyPresentersFromBravorioRank = "rangescoreboard/siusrank/presenters";
        public const string RangeScoreboardCeremonySinglePresenterAccompainedFromBravorioRank = "rangescoreboard/siusrank/singlepresenteraccompanied";
        public const string RangeScoreboardPreCompetitionScheduleFromBravorioRank = "rangescoreboard/siusrank/precomptetitionschedule"; 
        public const string RangeScoreboardPreCompetitionCountdownFromBravorioRank = "rangescoreboard/siusrank/precompetitioncountdown";
        public const string RangeScoreboardVenueCeremonyRankingFromBravorioRank = "rangescoreboard/siusrank/venueceremonyranking"; 
        public const string RangeScoreboardVictoryCeremonyRankingFromBravorioRank = "rangescoreboard/siusrank/victoryceremonyranking"; 
        public const string RangeScoreboardLogosFromBravorioRank = "rangescoreboard/siusrank/logos";  
        public const string RangeScoreboardAddShotHitMissFromBravorioRank = "rangescoreboard/siusrank/addshothitmiss";  
        public const string RangeScoreboardSelectedAthletesFromBravorioRank = "rangescoreboard/siusrank/selectedathletes";
        
        /// <summary>
        /// Ceremony topics sit under a ceremony level with trailing slashes. They differ from the
        /// FromBravorioRank ceremony topics, which sit under the ranking level.
        /// </summary>
        public const string RangeScoreboardBeforeCeremony = "rangescoreboard/ceremony/beforeceremony/";
        public const string RangeScoreboardSinglePresenterAccompanied = "rangescoreboard/ceremony/singlepresenteraccompanied/";
        public const string RangeScoreboardPresenters = "rangescoreboard/ceremony/presenters/";        
        public const string RangeScoreboardVenueCeremonyRanking = "rangescoreboard/ceremony/venueceremonyranking/";
        public const string RangeScoreboardVictoryCeremonyRanking = "rangescoreboard/ceremony/victoryceremonyranking/";
        /// <summary>
        /// Uses its own rangeclock root, so rangescoreboard filters do not match it.
        /// </summary>
        public const string RangeClockCountdown = "rangeclock/countdown/";
        public const string RangeScoreboardAnnouncement = "rangescoreboard/information/announcement/";
        public const string RangeScoreboardFieldOfPlayInformation = "rangescoreboard/information/fieldofplayinformation/";
        public const string RangeScoreboardFreeText = "rangescoreboard/information/freetext/";
        /// <summary>
        /// Despite the Range prefix in its name, this topic lives under the rangescoreboard root.
        /// </summary>
        public const string RangeTimeClock = "rangescoreboard/timeclock/";

        /// <summary>
        /// Lane scoreboard counterpart of the range configuration prefix. Resolution and language
        /// follow the same prefix plus ConfigConstants pattern.
        /// </summary>
        public const string LaneScoreboardConfiguration = "lanescoreboard/configuration/";
        public const string LaneScoreboardConfigurationResolution = "lanescoreboard/configuration/resolution/";
        public const string LaneScoreboardConfigurationLanguage = "lanescoreboard/configuration/language/";
        /// <summary>
        /// The face topics below also extend the configuration prefix but have no trailing slash,
        /// unlike resolution and language.
        /// </summary>
        public const string LaneScoreboardConfigurationDefaultFace = "lanescoreboard/configuration/default";
        public const string LaneScoreboardConfigurationEliminationFinalsFace = "lanescoreboard/configuration/eliminationfinals";
        public const string LaneScoreboardConfigurationHitMissFinalsFace = "lanescoreboard/configuration/hitmissfinals";
        public const string LaneScoreboardConfigurationNoneFace = "lanescoreboard/configuration/noneface";
        public const string TestTargetPictureSvg = "test/targetpicture/svg/";

        //BD95
        public const string Bd95ServiceStream = "bd95service/";


        // RangeControlStationService
        public const string RangeControlStationServiceStream = "rangecontrolstationservice/";
        /// <summary>
        /// Pairing and unpairing are complete topics under rangecontrolstation. The service stream
        /// above uses the separate rangecontrolstationservice root.
        /// </summary>
        public const string RangeControlStationPairSettingsTopic = "rangecontrolstation/pairsettings";
        public const string RangeControlStationUnpairDeviceTopic = "rangecontrolstation/unpairdevice";


        // Range Control Station
        public const string RangeControlStationConfiguration = "rangecontrolstation/configuration/";
        /// <summary>
        /// Equals the range control station configuration prefix plus ConfigConstants.Resolution.
        /// Only a missing space before the equals sign separates its layout from its neighbours.
        /// </summary>
        public const string RangeControlStationConfigurationResolution= "rangecontrolstation/configuration/resolution/";
        public const string RangeControlStationConfigurationLanguage = "rangecontrolstation/configuration/language/";
        public const string CompetitionControlTopic = "competitioncontrol/operatorcommand";
        public const string RangeLiveResultsTimer = "rangeliveresults/timinginfo";

        /// <summary>
        /// Its last level uses hyphens, so the string must be matched exactly as written.
        /// </summary>
        public const string AssignmentListUpdated = "rangeoperations/assignment-list-updated";
        
        
        // BD95
        public const string Bd95Configuration = "bd95/configuration/";
        /// <summary>
        /// Same prefix-plus-segment layout as the other displays: "bd95/configuration/" +
        /// "resolution/".
        /// </summary>
        public const string Bd95ConfigurationResolution = "bd95/configuration/resolution/";
        public const string Bd95ConfigurationLanguage = "bd95/configuration/language/";

        //General
        public const string GraphicsClientRequestTopic = "graphics/clientrequest";
        /// <summary>
        /// Response counterpart of the graphics client request topic; both are complete topics
        /// under the graphics root.
        /// </summary>
        public const string GraphicsClientResponseTopic = "graphics/clientresponse";

        // NotificationTopics
        public const string UsersChangedNotificationTopic = "resourceserver/userinfo/changed";
        /// <summary>
        /// Sits beside the user change topic under resourceserver. Each has an info level and then
        /// a changed level.
        /// </summary>
        public const string ExerciseChangedNotificationTopic = "resourceserver/exerciseinfo/changed";
        /// <summary>
        /// Single-level root of the two notification topics above. Under MQTT rules the filter
        /// "resourceserver/#" matches this topic and both of those.
        /// </summary>
        public const string ResourceServerChangesTopic = "resourceserver";

        //Tests
        public const string AthleteMonitorTestDemoShot = "athletemonitor/tests/demoshot";
        public const string AthleteMonitorTestSetTargetSvg =   "athletemonitor/tests/settargetsvg";
        /// <summary>
        /// Test flags live under the rangescoreboard root, so a multi-level wildcard on that root
        /// also receives them.
        /// </summary>
        public const string GuiFlagTests =   "rangescoreboard/tests/flags/";

        // OfflineExerciseController
        public const string ProducerSelectionTopic =   "range/lanespectatorviewsource";

        // FlexibleAssignmentList
        public const string FlexibleAssignmentListCounterChanged =  "flexible-assignment-list/counter/changed";

        /// <summary>
        /// Shared trailing segments for building configuration topics. Each ends in a slash, so
        /// appending one to a configuration prefix adds exactly one level.
        /// </summary>
        public struct ConfigConstants
        {
            /// <summary>
            /// Combined with "lanescoreboard/configuration/" it gives
            /// "lanescoreboard/configuration/resolution/", the matching lane constant.
            /// </summary>
            public const string Resolution = "resolution/";
            /// <summary>
            /// Appended to "bd95/configuration/" it yields "bd95/configuration/language/", the same
            /// text as Bd95ConfigurationLanguage.
            /// </summary>
            public const string Language = "language/";
        }
    }
#pragma warning restore CS1591 // Fehlender XML-Kommentar für öffentlich sichtbaren Typ oder Element
}
