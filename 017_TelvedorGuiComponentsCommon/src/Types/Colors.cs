/*
 * Holds the vendor color scheme as one string per named GUI element.
 * StyleSettingsService.GetStylesPayload builds it by deserializing the JSON that MapColors returns
 * for the style file's Colors section, after names found in the color definitions have been
 * replaced, and stores it in QmlStylesPayload.Colors. Every property starts as an empty string, so
 * an element that the style file omits reads as empty rather than null.
 */
namespace Telvedor.GuiComponents.Common.Types
{
    /// <summary>
    /// Each property takes the value of the Colors key that System.Text.Json matches to its name
    /// under SystemTextOptions.Options. Renaming a property, underscores included, therefore
    /// changes which key of the style file feeds it. The Colors section must hold only string
    /// values, because it is first read into a string dictionary.
    /// </summary>
    public class Colors
    {
        /// <summary>
        /// A value arrives in one of three forms: a string starting with "#" kept as written, the
        /// definition for a name found in the color definitions file, or any other string passed
        /// through unchanged. For example, "Font": "Primary" with a definition mapping "Primary" to
        /// "#112233" yields "#112233" here.
        /// </summary>
        public string Font { get; set; } = string.Empty;
        /// <summary>
        /// Font_Bright, Font_Dark and Font_Medium are independent of Font; none of them falls back
        /// to another when left empty.
        /// </summary>
        public string Font_Bright { get; set; } = string.Empty;
        public string Font_Dark { get; set; } = string.Empty;
        public string Font_Medium { get; set; } = string.Empty;
        /// <summary>
        /// Header_Background and Header_BackgroundGradient further down are separate properties,
        /// each filled only from its own key.
        /// </summary>
        public string Header_Background { get; set; } = string.Empty;
        public string Header_CommandButton { get; set; } = string.Empty;
        public string Header_LiveViewButton { get; set; } = string.Empty;
        public string CommandTabButton_Active { get; set; } = string.Empty;
        public string CommandTabButton_Background { get; set; } = string.Empty;
        public string CommandButton_Border { get; set; } = string.Empty;
        public string CommandButton_Background { get; set; } = string.Empty;
        public string CommandButton_Pressed { get; set; } = string.Empty;
        public string Winker_Background { get; set; } = string.Empty;
        public string Winker_Border { get; set; } = string.Empty;
        /// <summary>
        /// Only the background colors of popups live here; the popup symbols and the QR code base
        /// URL come from the separate PopupSettings section of the style file.
        /// </summary>
        public string ErrorPopup_Background { get; set; } = string.Empty;
        public string WarnPopup_Background { get; set; } = string.Empty;
        public string CallForHelp_Background { get; set; } = string.Empty;
        public string Information_PopupBackground { get; set; } = string.Empty;
        /// <summary>
        /// A gradient entry is stored as a single string like every other entry; this class does
        /// not split or parse it.
        /// </summary>
        public string LaneScoreboard_HeaderGradient { get; set; } = string.Empty;
        public string LaneScoreboard_SecondHeaderBackgroundBorder { get; set; } = string.Empty;
        public string LaneScoreboard_SecondHeaderBackground { get; set; } = string.Empty;
        public string LaneScoreboard_Background { get; set; } = string.Empty;
        public string LaneScoreboard_HeaderBackgroundShootOff { get; set; } = string.Empty;
        public string LaneScoreboard_SelectedAthleteBorder { get; set; } = string.Empty;
        public string LaneScoreboard_DefaultBackgroundColor { get; set; } = string.Empty;
        public string LaneScoreboard_HeaderBackground { get; set; } = string.Empty;
        /// <summary>
        /// RangeScoreboard_TlcdViewBackground, declared further down, shares this prefix; the place
        /// of a property in the class has no effect on which key fills it.
        /// </summary>
        public string RangeScoreboard_HeaderBackground { get; set; } = string.Empty;
        public string RangeScoreboard_Background { get; set; } = string.Empty;
        public string RangeScoreboard_Frame { get; set; } = string.Empty;
        public string RangeScoreboard_EntryGradient { get; set; } = string.Empty;
        public string RangeScoreboard_EntryRankGradient { get; set; } = string.Empty;
        public string RangeScoreboard_EntryShootOff { get; set; } = string.Empty;
        /// <summary>
        /// Tcu_PairTextContainer and Tcu_PairTextContainerBackground below are distinct keys, so
        /// setting one in the style file leaves the other empty.
        /// </summary>
        public string Tcu_Start { get; set; } = string.Empty;
        public string Tcu_Stop { get; set; } = string.Empty; 
        public string Tcu_Hold { get; set; } = string.Empty;
        public string Tcu_InActive { get; set; } = string.Empty;
        public string Tcu_SelectedGroupsAvailable { get; set; } = string.Empty; 
        public string Tcu_SelectedGroupsSelected { get; set; } = string.Empty;
        public string Tcu_SelectedGroupsOtherDevice { get; set; } = string.Empty;
        public string Tcu_DeviceProgressBack { get; set; } = string.Empty;
        public string Tcu_DeviceProgressToggle { get; set; } = string.Empty;
        public string Tcu_DeviceProgressReady { get; set; } = string.Empty;
        public string Tcu_StartButtonElementIsStart { get; set; } = string.Empty;
        public string Tcu_HeaderBackground { get; set; } = string.Empty;
        public string Tcu_DecorationBorder { get; set; } = string.Empty;
        public string Tcu_DecorationBorderBackground { get; set; } = string.Empty;
        public string Tcu_ProgramSelectorButton { get; set; } = string.Empty;
        public string Tcu_ProgramListElementBackground { get; set; } = string.Empty;
        public string Tcu_ProgramListElementHighlight { get; set; } = string.Empty;
        public string Tcu_SettingPopupBackground { get; set; } = string.Empty;
        public string Tcu_PairTextContainer { get; set; } = string.Empty;
        public string Tcu_DeviceSelectorSettingRectsBorder { get; set; } = string.Empty;
        public string Tcu_SliderComponentRedElement { get; set; } = string.Empty;
        public string Tcu_SliderComponentGreenElement { get; set; } = string.Empty;
        /// <summary>
        /// Left and right button colors are separate entries, and nothing copies one side onto the
        /// other.
        /// </summary>
        public string Tcu_YesNoWithWarningBackground { get; set; } = string.Empty;
        public string Tcu_YesNoWithWarningBorder { get; set; } = string.Empty;
        public string Tcu_YesNoWithWarningWarnOverlay { get; set; } = string.Empty;
        public string Tcu_YesNoWithWarningLeftButtonBorder { get; set; } = string.Empty;
        public string Tcu_YesNoWithWarningLeftButtonBackground { get; set; } = string.Empty;
        public string Tcu_YesNoWithWarningRightButtonBorder { get; set; } = string.Empty;
        public string Tcu_YesNoWithWarningRightButtonBackground { get; set; } = string.Empty;
        /// <summary>
        /// The pairing popup, its toggle circle and its close button each take their own border or
        /// background key; none of them is derived from another.
        /// </summary>
        public string Tcu_PairDevicePopupBackground { get; set; } = string.Empty;
        public string Tcu_PairDevicePopupBorder { get; set; } = string.Empty;
        public string Tcu_PairDeviceToggleCircleBorder { get; set; } = string.Empty;
        public string Tcu_PairDeviceToggleCircleBackground { get; set; } = string.Empty;
        public string Tcu_PairDeviceToggleCircleRedBackground { get; set; } = string.Empty;
        public string Tcu_PairDeviceClosePairingButtonBackground { get; set; } = string.Empty;
        public string Tcu_PairDeviceCloselPairingButtonText { get; set; } = string.Empty;
        public string Tcu_GroupsActiveContainerTheGridBorder { get; set; } = string.Empty;
        public string Tcu_PairTextDescriptionContainerBackground { get; set; } = string.Empty;
        public string Tcu_PairTextContainerBackground { get; set; } = string.Empty;
        public string Tcu_PairElementImageElement { get; set; } = string.Empty;
        /// <summary>
        /// Bd95_MainWindowBackColor is separate from MainWindowBackground near the end, and each
        /// reads its own key.
        /// </summary>
        public string Bd95_ProgramInfoContainer { get; set; } = string.Empty;
        public string Bd95_LaneNumberContainer { get; set; } = string.Empty;
        public string Bd95_MainWindowBackColor { get; set; } = string.Empty;
        public string Bd95_TargetPictureContainerBackground { get; set; } = string.Empty;
        /// <summary>
        /// Each tab has its own icon and background pair, such as RangeControlStation_TargetTabIcon
        /// with RangeControlStation_TargetTabBackground, and each half stays empty unless its own
        /// key is present.
        /// </summary>
        public string RangeControlStation_HeaderContainerBackground { get; set; } = string.Empty;
        public string RangeControlStation_ProgramInfoContainerBackground { get; set; } = string.Empty;
        public string RangeControlStation_LaneNumberContainerBackground { get; set; } = string.Empty;
        public string RangeControlStation_TabIconColor { get; set; } = string.Empty;
        public string RangeControlStation_MainHeaderTabBarMenuTabIcon { get; set; } = string.Empty;
        public string RangeControlStation_MainHeaderTabBarMenuTabBackground { get; set; } = string.Empty;
        public string RangeControlStation_TargetTabIcon { get; set; } = string.Empty;
        public string RangeControlStation_TargetTabBackground { get; set; } = string.Empty;
        public string RangeControlStation_TimeControlTabButtonIcon { get; set; } = string.Empty;
        public string RangeControlStation_TimeControlTabButtonBackground { get; set; } = string.Empty;
        public string RangeControlStation_RangeStateTabButtonIcon { get; set; } = string.Empty;
        public string RangeControlStation_RangeStateTabButtonBackground { get; set; } = string.Empty;
        public string RangeControlStation_ReportTabButtonIcon { get; set; } = string.Empty;
        public string RangeControlStation_ReportTabButtonBackground { get; set; } = string.Empty;
        public string ProgramInfoComponent_Background { get; set; } = string.Empty;
        /// <summary>
        /// HealthCheckComponent_pageTitleBottomSeparatorBackground is matched with the lowercase
        /// letter after its underscore as spelled, unless the serializer options make matching
        /// case-insensitive.
        /// </summary>
        public string HealthCheckComponent_PageTitleBackground { get; set; } = string.Empty;
        public string HealthCheckComponent_pageTitleBottomSeparatorBackground { get; set; } = string.Empty;
        public string HealthCheckComponent_TitleFont { get; set; } = string.Empty;
        public string HealthCheckComponent_WarningsDelegateFont { get; set; } = string.Empty;
        /// <summary>
        /// RangeClock_Background and RangeClock_Font are distinct from Countdown_Background and
        /// Countdown_Font further down.
        /// </summary>
        public string RangeClock_Background { get; set; } = string.Empty;
        public string RangeClock_Font { get; set; } = string.Empty;
      
        //Tab Button
        public string TabButtonControl_Selected { get; set; } = string.Empty;

        //ShotList
        public string ShotListEntry_LastEntryBorder { get; set; } = string.Empty;
        /// <summary>
        /// ScoreBox_ShotListEntry_Background near the end is a different key; the ScoreBox variant
        /// does not inherit this value.
        /// </summary>
        public string ShotListEntry_Background { get; set; } = string.Empty;
        public string ShotListEntry_BackgroundBorder { get; set; } = string.Empty;
        public string ShotListEntry_ShotNumberBackground { get; set; } = string.Empty;
        public string ShotListEntry_ShotNumberText { get; set; } = string.Empty;

        //Target Header
        public string ShootStageGroupWithCaptionTotalComponent_Background { get; set; } = string.Empty;
        /// <summary>
        /// Like every entry, this border stays empty if the style file gives only the background.
        /// </summary>
        public string ShootStageGroupWithCaptionTotalComponent_Border { get; set; } = string.Empty;

        //Hit Miss Image
        public string HitMissImage_Background { get; set; } = string.Empty;

        //Range Scoreboard
        public string RangeScoreboard_TlcdViewBackground { get; set; } = string.Empty;

        //Rank List
        public string RankList_PointBorderRed { get; set; } = string.Empty;
        /// <summary>
        /// The red, green and frame borders are three independent strings.
        /// </summary>
        public string RankList_PointBorderGreen { get; set; } = string.Empty;
        public string RankList_PointBorderFrame { get; set; } = string.Empty;

        //DataContentRowItem
        public string DataContentRowItem_RecordsGradient0 { get; set; } = string.Empty;
        /// <summary>
        /// Each gradient is split into a 0 and a 1 entry; a pair is complete only when the style
        /// file sets both, because a missing one stays empty.
        /// </summary>
        public string DataContentRowItem_RecordsGradient1 { get; set; } = string.Empty;
        public string DataContentRowItem_QualificationAndPenaltyRemarkGradient0 { get; set; } = string.Empty; 
        public string DataContentRowItem_QualificationAndPenaltyRemarkGradient1 { get; set; } = string.Empty;
        public string DataContentRowItem_StatusGradient0 { get; set; } = string.Empty; 
        public string DataContentRowItem_StatusGradient1 { get; set; } = string.Empty;

        /// <summary>
        /// TargetPicture_Background is separate from the target picture color that GetPictureBase64
        /// writes into TargetPictureData.BackgroundPictureColor.
        /// </summary>
        public string TargetPicture_Background { get; set; } = string.Empty;
        public string Countdown_Background { get; set; } = string.Empty;

        /// <summary>
        /// Countdown_Font is filled by its own key, independent of the general Font entry.
        /// </summary>
        public string Countdown_Font { get; set; } = string.Empty;

        // TargetMissHit  
        public string TargetComponentHitMiss_LaneNumberBackground { get; set; } = string.Empty;
        /// <summary>
        /// The TargetComponentHitMiss_ keys are separate from the similarly named TargetComponent_
        /// keys below.
        /// </summary>
        public string TargetComponentHitMiss_BibNumberBackground { get; set; } = string.Empty;
        public string TargetComponentHitMiss_SelectedFirerBorder { get; set; } = string.Empty;
        public string TargetComponentHitMiss_FirerNameContainer { get; set; } = string.Empty;
        public string TargetComponentHitMiss_LastShotAndSerieContainer { get; set; } = string.Empty;

        //TargetComponent
        public string TargetComponent_LaneNumberBackground { get; set; } = string.Empty;
        /// <summary>
        /// Lane number, firer name and shoot name each come as a background and border pair.
        /// </summary>
        public string TargetComponent_LaneNumberBorder { get; set; } = string.Empty;
        public string TargetComponent_FirerNameBackground { get; set; } = string.Empty;
        public string TargetComponent_FirerNameBorder { get; set; } = string.Empty;
        public string TargetComponent_ShootNameBackground { get; set; } = string.Empty;
        public string TargetComponent_ShootNameBorder { get; set; } = string.Empty;
        public string TargetComponent_ShotListContainterBackground { get; set; } = string.Empty;
        public string TargetComponent_ShotListContainerElementBackground { get; set; } = string.Empty;
        public string TargetComponent_FooterBackground { get; set; } = string.Empty;
        public string TargetComponent_LastGroupBackground { get; set; } = string.Empty;
        public string TargetComponent_PracticeTotalBackground { get; set; } = string.Empty;
        public string TargetComponent_LastShotItemBackground { get; set; } = string.Empty;
        public string TargetComponent_RankBackground { get; set; } = string.Empty;
        public string TargetComponent_SelectedAthleteBorder { get; set; } = string.Empty;

        // LoginPageInputId
        public string LoginPageInputId_TextInputContainerErrorBorder { get; set; } = string.Empty;
        /// <summary>
        /// The Active and InActive login button colors are separate keys, and the text colors for
        /// both states are separate again.
        /// </summary>
        public string LoginPageInputId_TextInputContainerBorder { get; set; } = string.Empty;
        public string LoginPageInputId_CancelButtonBackground { get; set; } = string.Empty;
        public string LoginPageInputId_CancelButtonBorder { get; set; } = string.Empty;
        public string LoginPageInputId_LoginButtonActive { get; set; } = string.Empty;
        public string LoginPageInputId_LoginButtonInActive { get; set; } = string.Empty;
        public string LoginPageInputId_LoginButtonTextActive { get; set; } = string.Empty;
        public string LoginPageInputId_LoginButtonTextInActive { get; set; } = string.Empty;
        public string LoginPageInputId_ButtonBackground { get; set; } = string.Empty;
        public string LoginPageInputId_ButtonBorder { get; set; } = string.Empty;
        public string LoginPageInputId_FontColor { get; set; } = string.Empty;

        /// <summary>
        /// System error colors for the login page are independent of the popup backgrounds above.
        /// </summary>
        public string LoginPage_SystemErrorBackground { get; set; } = string.Empty;
        public string LoginPage_SystemErrorBorder { get; set; } = string.Empty;

        public string LoginPageSelectUser_AbortBackground { get; set; } = string.Empty;
        public string LoginPageSelectUser_AbortBorder { get; set; } = string.Empty;

        /// <summary>
        /// HeaderTabBar_CommandButton and HeaderTabBar_LiveViewButton are separate from
        /// Header_CommandButton and Header_LiveViewButton, and each is filled from its own key.
        /// </summary>
        public string HeaderTabBar_NotSelected { get; set; } = string.Empty;
        public string HeaderTabBar_CommandButton { get; set; } = string.Empty;
        public string HeaderTabBar_LiveViewButton { get; set; } = string.Empty;
        public string HeaderTabBar_IconColor { get; set; } = string.Empty;

        /// <summary>
        /// This entry belongs to the LoginPageInputId_ prefix even though it is declared apart from
        /// that group.
        /// </summary>
        public string LoginPageInputId_TextInputFontColor { get; set; } = string.Empty;

        /// <summary>
        /// MainDisplayBackground and MainWindowBackground are two distinct keys.
        /// </summary>
        public string MainDisplayBackground { get; set; } = string.Empty;

        public string MainWindowBackground { get; set; } = string.Empty;

        /// <summary>
        /// These suffixes mirror the HitMissFinals_ entries below, but the two sets are filled
        /// independently.
        /// </summary>
        public string EliminationFinals_Background { get; set; } = string.Empty;
        public string EliminationFinals_HeaderBackground { get; set; } = string.Empty;
        public string EliminationFinals_HeaderFont { get; set; } = string.Empty;
        public string EliminationFinals_FooterBackground { get; set; } = string.Empty;
        public string EliminationFinals_FooterFont { get; set; } = string.Empty;
        public string EliminationFinals_SelectedAthleteBorder { get; set; } = string.Empty;
        public string EliminationFinals_ShootOffBackground { get; set; } = string.Empty;

        public string HitMissFinals_ImageBackground { get; set; } = string.Empty;
        public string HitMissFinals_HeaderBackground { get; set; } = string.Empty;
        public string HitMissFinals_HeaderFont { get; set; } = string.Empty;
        public string HitMissFinals_FooterBackground { get; set; } = string.Empty;
        public string HitMissFinals_FooterFont { get; set; } = string.Empty;
        public string HitMissFinals_SelectedAthleteBorder { get; set; } = string.Empty;
        public string HitMissFinals_ShootOffBackground { get; set; } = string.Empty;

        // LoginPageSelectUser
        public string LoginPageSelectUser_UserSelectContainerBackground { get; set; } = string.Empty;
        public string LoginPageSelectUser_UserSelectContainerBorder { get; set; } = string.Empty;
        public string LoginPageSelectUser_UserSelectContainerFont { get; set; } = string.Empty;
        /// <summary>
        /// These keys carry their own MultiLayeredSvgComponent_ prefix despite sitting under the
        /// comment above.
        /// </summary>
        public string MultiLayeredSvgComponent_Background { get; set; } = string.Empty;
        public string MultiLayeredSvgComponent_Border { get; set; } = string.Empty;

        /// <summary>
        /// The Bright and Dark list entries have no underscore in their names, so the style file
        /// keys must not contain one either.
        /// </summary>
        public string AlternatingListEntryBright { get; set; } = string.Empty;
        public string AlternatingListEntryDark { get; set; } = string.Empty;
        public string AlternatingListEntryIndexBright { get; set; } = string.Empty;
        public string AlternatingListEntryIndexDark { get; set; } = string.Empty;

        public string Header_BackgroundGradient { get; set; } = string.Empty;

        public string MultiTargetPictureComponent_Background { get; set; } = string.Empty;

        // Live ScoreBox
        public string ScoreBox_ShootTotalComponent_Background { get; set; } = string.Empty;

        public string ScoreBox_ShotListComponent_HeaderRectangle { get; set; } = string.Empty;
        public string ScoreBox_ShotListEntry_Background { get; set; } = string.Empty;

        /// <summary>
        /// The group element rectangles take separate Dark and Bright backgrounds from the
        /// component's own background.
        /// </summary>
        public string ScoreBox_GroupsProgressComponent_Background { get; set; } = string.Empty;
        public string ScoreBox_GroupsProgressComponent_GroupElementRect_Dark_Background { get; set; } = string.Empty;
        public string ScoreBox_GroupsProgressComponent_GroupElementRect_Bright_Background { get; set; } = string.Empty;
        public string ScoreBox_ParameterResultsEntry_Background { get; set; } = string.Empty;

        /// <summary>
        /// The last two entries follow the same rule: empty unless their key is present in the
        /// Colors section.
        /// </summary>
        public string LightSignalExerciseComponent_Background { get; set; } = string.Empty;
        public string RunningTargetExerciseComponent_Background { get; set; } = string.Empty;
    }
}
