/*
 * Defines the string keys that label GUI messages, grouped into one nested static class per
 * component area. Most keys are built as prefix + "." + name, with nameof supplying both parts, so
 * BaseFunction.ErrorMessage holds "BaseFunction.ErrorMessage". Some keys instead use a literal
 * prefix, middle segment or suffix, and those are noted where they occur. Every value is a const,
 * so it is compiled into any assembly that references it. Renaming a class or constant that feeds
 * nameof changes the key text itself, and any code comparing against the old text then no longer
 * matches.
 */
namespace Telvedor.GuiComponents.Common;

/// <summary>
/// Holds no state and only groups the nested classes. Its own name never appears in a key, because
/// each nameof names a nested class or a constant and never GuiMessageTypes.
/// </summary>
public static class GuiMessageTypes
{
    /// <summary>
    /// message types for compontents of the QmlBaseFunctions class.
    /// - BaseFunctions
    /// - PopupWindow
    /// - ApplicationConfiguration
    /// </summary>
    public static class BaseFunction
    {
        /// <summary>
        /// nameof yields only the bare identifier, never a dotted path, so this reads
        /// "BaseFunction.ErrorMessage". Every key in this class has the same shape, so renaming
        /// either the constant or BaseFunction rewrites the text.
        /// </summary>
        public const string ErrorMessage = nameof(BaseFunction) + "." + nameof(ErrorMessage);
        public const string DeviceIndexMessage = nameof(BaseFunction) + "." + nameof(DeviceIndexMessage);
        public const string WinkMessage = nameof(BaseFunction) + "." + nameof(WinkMessage);
        public const string OpenViewMessage = nameof(BaseFunction) + "." + nameof(OpenViewMessage);
        public const string CloseViewMessage = nameof(BaseFunction) + "." + nameof(CloseViewMessage);
        /// <summary>
        /// Reads "BaseFunction.ShowPopupWindow". The popup's result has its own key,
        /// PopupWindowResult, and does not share this one.
        /// </summary>
        public const string ShowPopupWindow = nameof(BaseFunction) + "." + nameof(ShowPopupWindow);
        public const string ApplicationConfiguration = nameof(BaseFunction) + "." + nameof(ApplicationConfiguration);
        public const string PopupWindowResult = nameof(BaseFunction) + "." + nameof(PopupWindowResult);

        /// <summary>
        /// Keys such as "BaseFunction.SetTimers" are compile-time constants, so they can be used
        /// directly as case labels in a switch over message type strings.
        /// </summary>
        public const string SetResolution = nameof(BaseFunction) + "." + nameof(SetResolution);
        public const string SetTimers = nameof(BaseFunction) + "." + nameof(SetTimers);
        public const string TriggerScreenshot = nameof(BaseFunction) + "." + nameof(TriggerScreenshot);
        public const string PushScreenshot = nameof(BaseFunction) + "." + nameof(PushScreenshot);
        public const string DeviceInfo = nameof(BaseFunction) + "." + nameof(DeviceInfo);

        /// <summary>
        /// LogQtSettings is a key of its own, and each of the four level keys below has its own key
        /// too, e.g. "BaseFunction.QtLogDebug", so each level is a separate message type.
        /// </summary>
        public const string LogQtSettings = nameof(BaseFunction) + "." + nameof(LogQtSettings);
        public const string QtLogInformation = nameof(BaseFunction) + "." + nameof(QtLogInformation);
        public const string QtLogError = nameof(BaseFunction) + "." + nameof(QtLogError);
        public const string QtLogDebug = nameof(BaseFunction) + "." + nameof(QtLogDebug);
        public const string QtLogVerbose = nameof(BaseFunction) + "." + nameof(QtLogVerbose);

        public const string SvgRefreshDelay = nameof(BaseFunction) + "." + nameof(SvgRefreshDelay);
        public const string DeviceMetaLayoutInformation = nameof(BaseFunction) + "." + nameof(DeviceMetaLayoutInformation);

        public const string StartFrontend = nameof(BaseFunction) + "." + nameof(StartFrontend);
        public const string FrontendQmlLoaderReady = nameof(BaseFunction) + "." + nameof(FrontendQmlLoaderReady);
    }

    /// <summary>
    /// message types for compontents of the QmlBrowserMultiLaneView class.
    /// </summary>
    public static class BrowserMultiLaneView
    {
        /// <summary>
        /// nameof(BrowserMultiLaneView) makes every key here start with "BrowserMultiLaneView.".
        /// That text does not start with "MultiLaneView.", so a prefix test for the MulitLaneView
        /// keys never picks these up.
        /// </summary>
        public const string RegisteredLanes = nameof(BrowserMultiLaneView) + "." + nameof(RegisteredLanes);
        public const string RequestCombinedTargets = nameof(BrowserMultiLaneView) + "." + nameof(RequestCombinedTargets);
        /// <summary>
        /// Its text begins with the whole of RequestCombinedTargets' text,
        /// "BrowserMultiLaneView.RequestCombinedTargets", so only an exact comparison, not
        /// StartsWith, tells the two apart.
        /// </summary>
        public const string RequestCombinedTargetsWithAimingTracking = nameof(BrowserMultiLaneView) + "." + nameof(RequestCombinedTargetsWithAimingTracking);
        public const string CombinedTargetsResponse = nameof(BrowserMultiLaneView) + "." + nameof(CombinedTargetsResponse);
        public const string CombinedTargetsLayerChanged = nameof(BrowserMultiLaneView) + "." + nameof(CombinedTargetsLayerChanged);
        public const string PlaybackTargetReplay = nameof(BrowserMultiLaneView) + "." + nameof(PlaybackTargetReplay);
    }

    /// <summary>
    /// message types for busy indicator classes
    /// - QmlBusyIndicator
    /// </summary>
    public static class BusyIndicator
    {
        /// <summary>
        /// The suffix is the literal ".Config", not the constant name, so the value is
        /// "BusyIndicator.Config". Renaming BusyIndicatorConfig leaves the text unchanged, but
        /// renaming the BusyIndicator class changes it.
        /// </summary>
        public const string BusyIndicatorConfig = nameof(BusyIndicator) + ".Config";
        /// <summary>
        /// Also literal, giving "BusyIndicator.Status" rather than a text ending in
        /// "BusyIndicatorStatus".
        /// </summary>
        public const string BusyIndicatorStatus = nameof(BusyIndicator) + ".Status";
    }

    /// <summary>
    /// message types for QmlCeremony class.
    /// </summary>
    public static class Ceremony
    {
        public const string BeforeCeremony = nameof(Ceremony) + "." + nameof(BeforeCeremony);
        public const string SinglePresenterAccompanied = nameof(Ceremony) + "." + nameof(SinglePresenterAccompanied);
        public const string Presenters = nameof(Ceremony) + "." + nameof(Presenters);
        public const string VenueCeremonyRanking = nameof(Ceremony) + "." + nameof(VenueCeremonyRanking);
        public const string VictoryCeremonyRanking = nameof(Ceremony) + "." + nameof(VictoryCeremonyRanking);
        public const string Logos = nameof(Ceremony) + "." + nameof(Logos);
    }

    /// <summary>
    /// message types for QmlCommandButtonsView class.
    /// </summary>
    public static class CommandButtonsView
    {
        /// <summary>
        /// The trailing "Message" here belongs to the constant's own name, so nameof keeps it:
        /// "CommandButtonsView.ProcessCommandMessage".
        /// </summary>
        public const string ProcessCommandMessage = nameof(CommandButtonsView) + "." + nameof(ProcessCommandMessage);
        public const string UITabsAndButtonMessage = nameof(CommandButtonsView) + "." + nameof(UITabsAndButtonMessage);
        public const string ShowViewMessage = nameof(CommandButtonsView) + "." + nameof(ShowViewMessage);

        /// <summary>
        /// Appends a literal "Message" after the constant name, giving
        /// "CommandButtonsView.ExecuteShellCommandMessage". The field name lacks that suffix, so
        /// the full text differs from what the field name suggests.
        /// </summary>
        public const string ExecuteShellCommand = nameof(CommandButtonsView) + "." + nameof(ExecuteShellCommand) + "Message";
        /// <summary>
        /// Same pattern, giving "CommandButtonsView.ExecuteMaintenanceCommandMessage", which is a
        /// different key from LaneDeviceContainer's
        /// "LaneDeviceContainer.ExecuteMaintenanceFunction".
        /// </summary>
        public const string ExecuteMaintenanceCommand = nameof(CommandButtonsView) + "." + nameof(ExecuteMaintenanceCommand) + "Message";

        public const string MenuItemsMessage = nameof(CommandButtonsView) + "." + nameof(MenuItemsMessage);
        public const string SubMenuItemsMessage = nameof(CommandButtonsView) + "." + nameof(SubMenuItemsMessage);
        public const string ProgramControlButtonsMessage = nameof(CommandButtonsView) + "." + nameof(ProgramControlButtonsMessage);
        public const string ServiceButtonsMessage = nameof(CommandButtonsView) + "." + nameof(ServiceButtonsMessage);

        public const string ExerciseItemsMessage = nameof(CommandButtonsView) + "." + nameof(ExerciseItemsMessage);
    }

    /// <summary>
    /// message types for QmlCompetition class.
    /// </summary>
    public static class Competition
    {
        public const string Startlist = nameof(Competition) + "." + nameof(Startlist);
        public const string MainHeader = nameof(Competition) + "." + nameof(MainHeader);
        public const string PresentationAthlete = nameof(Competition) + "." + nameof(PresentationAthlete);
        public const string PresentationTeam = nameof(Competition) + "." + nameof(PresentationTeam);
        public const string RankList = nameof(Competition) + "." + nameof(RankList);
        /// <summary>
        /// "Competition.RankListTeam" begins with the RankList key's text "Competition.RankList",
        /// so prefix matching would confuse the two. Only an exact comparison keeps them apart.
        /// </summary>
        public const string RankListTeam = nameof(Competition) + "." + nameof(RankListTeam);
        public const string RecordBroken = nameof(Competition) + "." + nameof(RecordBroken);
        public const string FlagImagesPreload = nameof(Competition) + "." + nameof(FlagImagesPreload);
        public const string AddShotHitMiss = nameof(Competition) + "." + nameof(AddShotHitMiss);
        public const string SelectedAthletes = nameof(Competition) + "." + nameof(SelectedAthletes);
    }

    /// <summary>
    /// Holds a single key, "ControlUnitStatus.Data". Many groups below also have a Data constant,
    /// and the class-name prefix is the only thing that keeps those texts distinct.
    /// </summary>
    public static class ControlUnitStatus
    {
        public const string Data = nameof(ControlUnitStatus) + "." + nameof(Data);
    }

    /// <summary>
    /// message types for QmlCs03ProductionTest class.
    /// </summary>
    public static class Cs03ProductionTest
    {
        /// <summary>
        /// Uses the literal prefix "Cs03." instead of nameof of the class, so values look like
        /// "Cs03.StartTest". Renaming Cs03ProductionTest leaves them unchanged, and the same
        /// constant names in Cs04ProductionTest are kept apart only by this prefix.
        /// </summary>
        public const string StartTest = "Cs03." + nameof(StartTest);
        public const string ResetEnvironment = "Cs03." + nameof(ResetEnvironment);
        public const string SaveAndPrintTestResults = "Cs03." + nameof(SaveAndPrintTestResults);
        public const string RestartTest = "Cs03." + nameof(RestartTest);
        public const string ShowTestImages = "Cs03." + nameof(ShowTestImages);
        /// <summary>
        /// The value is written out whole as "Cs03.ShowEditScreenParameter", ending in singular
        /// "Parameter", while the field ends in "Parameters".
        /// </summary>
        public const string ShowEditScreenParameters = "Cs03.ShowEditScreenParameter";
        public const string ScreenPowerOff = "Cs03." + nameof(ScreenPowerOff);
        public const string ScreenIncrease = "Cs03." + nameof(ScreenIncrease);
        public const string ScreenDecrease = "Cs03." + nameof(ScreenDecrease);
        /// <summary>
        /// Field name and text differ here: the value is "Cs03.TestResults" and is not built from
        /// SendTestResultsToGui.
        /// </summary>
        public const string SendTestResultsToGui = "Cs03.TestResults";
        /// <summary>
        /// Also written out whole, as "Cs03.ScreenParameter".
        /// </summary>
        public const string SendScreenParameterToGui = "Cs03.ScreenParameter";
    }

    /// <summary>
    /// message types for QmlCs04ProductionTest class.
    /// </summary>
    public static class Cs04ProductionTest
    {
        /// <summary>
        /// Same scheme with the literal prefix "Cs04.". This class repeats all eleven Cs03 constant
        /// names and adds five more: ShowScreenAgingTest, GetTestPicturesList, StartNfcTest,
        /// ShowSimplePopup and TestPictureList.
        /// </summary>
        public const string StartTest = "Cs04." + nameof(StartTest);
        public const string ResetEnvironment = "Cs04." + nameof(ResetEnvironment);
        public const string SaveAndPrintTestResults = "Cs04." + nameof(SaveAndPrintTestResults);
        public const string RestartTest = "Cs04." + nameof(RestartTest);
        public const string ShowTestImages = "Cs04." + nameof(ShowTestImages);
        /// <summary>
        /// As in Cs03, the text is the singular "Cs04.ShowEditScreenParameter" and does not match
        /// the plural field name.
        /// </summary>
        public const string ShowEditScreenParameters = "Cs04.ShowEditScreenParameter";
        public const string ShowScreenAgingTest = "Cs04." + nameof(ShowScreenAgingTest);
        public const string ScreenPowerOff = "Cs04." + nameof(ScreenPowerOff);
        public const string ScreenIncrease = "Cs04." + nameof(ScreenIncrease);
        public const string ScreenDecrease = "Cs04." + nameof(ScreenDecrease);
        /// <summary>
        /// Reads "Cs04.GetTestPicturesList". TestPictureList further down is the literal
        /// "Cs04.TestPictureList", which drops both the "Get" and the plural s, so the two are
        /// unrelated strings.
        /// </summary>
        public const string GetTestPicturesList = "Cs04." + nameof(GetTestPicturesList);
        public const string StartNfcTest = "Cs04." + nameof(StartNfcTest);
        public const string ShowSimplePopup = "Cs04." + nameof(ShowSimplePopup);
        /// <summary>
        /// Literal "Cs04.TestResults", the same tail as Cs03's key, with only the prefix differing.
        /// </summary>
        public const string SendTestResultsToGui = "Cs04.TestResults";
        public const string SendScreenParameterToGui = "Cs04.ScreenParameter";
        public const string TestPictureList = "Cs04.TestPictureList";
    }

    /// <summary>
    /// message types for customer picture components
    /// - CustomerPictureTargetModel
    /// </summary>
    public static class CustomerPicture
    {
        /// <summary>
        /// Literal suffix, so the value is "CustomerPicture.Data" and the field name
        /// CustomerPictureData does not appear in the text.
        /// </summary>
        public const string CustomerPictureData = nameof(CustomerPicture) + ".Data";
        public const string TargetPictureBackgroundData = nameof(CustomerPicture) + "." + nameof(TargetPictureBackgroundData);
    }

    /// <summary>
    /// Four keys, "Dialog.Show", "Dialog.Close", "Dialog.Result" and "Dialog.Cancel". They are
    /// separate from the popup keys under BaseFunction and Popup, which carry their own prefixes.
    /// </summary>
    public static class Dialog
    {
        public const string Show = nameof(Dialog) + "." + nameof(Show);
        public const string Close = nameof(Dialog) + "." + nameof(Close);
        public const string Result = nameof(Dialog) + "." + nameof(Result);
        public const string Cancel = nameof(Dialog) + "." + nameof(Cancel);
    }

    /// <summary>
    /// message types for QmlExerciseLiveControl class.
    /// </summary>
    public static class ExerciseLiveControl
    {
        public const string ButtonSetup = nameof(ExerciseLiveControl) + "." + nameof(ButtonSetup);
        /// <summary>
        /// "ExerciseLiveControl.ButtonPressed" and SmartButton's "SmartButton.ButtonPressed" share
        /// a constant name and differ only in prefix.
        /// </summary>
        public const string ButtonPressed = nameof(ExerciseLiveControl) + "." + nameof(ButtonPressed);
    }

    /// <summary>
    /// message types for configutation classes
    /// - FirerInfoComponent
    /// </summary>
    public static class FirerInfo
    {
        public const string Data = nameof(FirerInfo) + "." + nameof(Data);
        /// <summary>
        /// The Data/MultiLaneData pair recurs in several groups below, and values such as
        /// "FirerInfo.MultiLaneData" differ between groups only in the class-name prefix.
        /// </summary>
        public const string MultiLaneData = nameof(FirerInfo) + "." + nameof(MultiLaneData);
    }

    /// <summary>
    /// Holds a single key, "FrontendTests.Flags".
    /// </summary>
    public static class FrontendTests
    {
        public const string Flags = nameof(FrontendTests) + "." + nameof(Flags);
    }

    /// <summary>
    /// message types for configutation classes
    /// - GroupTotalsComponent
    /// </summary>
    public static class GroupTotals
    {
        public const string Data = nameof(GroupTotals) + "." + nameof(Data);
        public const string MultiLaneData = nameof(GroupTotals) + "." + nameof(MultiLaneData);
    }

    /// <summary>
    /// message types for configutation classes
    /// - GroupsProgressComponent
    /// </summary>
    public static class GroupsProgress
    {
        public const string Data = nameof(GroupsProgress) + "." + nameof(Data);
        /// <summary>
        /// Among the Data/MultiLaneData groups, only GroupsProgress adds a third key,
        /// "GroupsProgress.Settings".
        /// </summary>
        public const string Settings = nameof(GroupsProgress) + "." + nameof(Settings);
        public const string MultiLaneData = nameof(GroupsProgress) + "." + nameof(MultiLaneData);
    }

    /// <summary>
    /// message types for QmlHealthCheck class.
    /// </summary>
    public static class HealthCheck
    {
        public const string SetWarnings = nameof(HealthCheck) + "." + nameof(SetWarnings);
        public const string QrErrorCodeBase64WithMime = nameof(HealthCheck) + "." + nameof(QrErrorCodeBase64WithMime);
        public const string RequestQrCode = nameof(HealthCheck) + "." + nameof(RequestQrCode);
        /// <summary>
        /// "HealthCheck.Request" is a prefix of "HealthCheck.RequestQrCode", so the two can only be
        /// told apart by exact comparison.
        /// </summary>
        public const string Request = nameof(HealthCheck) + "." + nameof(Request);
        /// <summary>
        /// CloseView also appears in RunningTargetTest and ShotDetectionSystemTest. Each copy reads
        /// differently, e.g. "HealthCheck.CloseView" versus "RunningTargetTest.CloseView".
        /// </summary>
        public const string CloseView = nameof(HealthCheck) + "." + nameof(CloseView);
    }

    /// <summary>
    /// message types for QmlInformation class.
    /// </summary>
    public static class Information
    {
        public const string Announcement = nameof(Information) + "." + nameof(Announcement);
        public const string FieldOfPlayInformation = nameof(Information) + "." + nameof(FieldOfPlayInformation);
        public const string FreeText = nameof(Information) + "." + nameof(FreeText);
    }

    /// <summary>
    /// message types for QmlLaneDeviceContainer class.
    /// </summary>
    public static class LaneDeviceContainer
    {
        /// <summary>
        /// The text differs from the field: the value is
        /// "LaneDeviceContainer.UpdateDeviceContainerData", built with a literal suffix, so it does
        /// not contain "UpdateLaneDeviceContainer".
        /// </summary>
        public const string UpdateLaneDeviceContainer = nameof(LaneDeviceContainer) + ".UpdateDeviceContainerData";
        public const string ExecuteMaintenanceFunction = nameof(LaneDeviceContainer) + "." + nameof(ExecuteMaintenanceFunction);
    }

    /// <summary>
    /// message types for classes handing the last shot.
    /// </summary>
    public static class LastShot
    {
        /// <summary>
        /// Reads "LastShot.Shot". It has no textual link to RunningTargetControl.LastShot, whose
        /// value is "RunningTargetControl.LastShot".
        /// </summary>
        public const string Shot = nameof(LastShot) + "." + nameof(Shot);
        public const string Clear = nameof(LastShot) + "." + nameof(Clear);
        public const string MultiLaneShot = nameof(LastShot) + "." + nameof(MultiLaneShot);
    }

    /// <summary>
    /// message types for QmlLightSignalExercise class.
    /// </summary>
    public static class LightSignalExercise
    {
        public const string Data = nameof(LightSignalExercise) + "." + nameof(Data);
        public const string MultiLaneData = nameof(LightSignalExercise) + "." + nameof(MultiLaneData);
    }

    /// <summary>
    /// message types for login components
    /// - GuiLoginClient
    /// - GuiLoginHandler
    /// - GuiLoginStatus
    /// - GuiLoginConfiguration
    /// - GuiBarcodeReaderEnabledPayload
    /// - QmlShootingSportsCloudComponent
    /// </summary>
    public static class Login
    {
        public const string Status = nameof(Login) + "." + nameof(Status);
        /// <summary>
        /// "Login.Configuration" is a single key in this class. It is unrelated to the
        /// RangeControlStation.Configuration class, whose only key is
        /// "RangeControlStation.Indexes".
        /// </summary>
        public const string Configuration = nameof(Login) + "." + nameof(Configuration);
        public const string Barcode = nameof(Login) + "." + nameof(Barcode);
        public const string CloudConnectionState = nameof(Login) + "." + nameof(CloudConnectionState);

        public const string StartLogin = nameof(Login) + "." + nameof(StartLogin);
        public const string LoginWithId = nameof(Login) + "." + nameof(LoginWithId);
        public const string LoginWithQr = nameof(Login) + "." + nameof(LoginWithQr);
        public const string UserSelected = nameof(Login) + "." + nameof(UserSelected);
        public const string MemberSelected = nameof(Login) + "." + nameof(MemberSelected);
        public const string OrganizationSelected = nameof(Login) + "." + nameof(OrganizationSelected);
        public const string LoginAborted = nameof(Login) + "." + nameof(LoginAborted);
        public const string Logout = nameof(Login) + "." + nameof(Logout);
        public const string LoginAsGuest = nameof(Login) + "." + nameof(LoginAsGuest);
        public const string LoginAsBdGuest = nameof(Login) + "." + nameof(LoginAsBdGuest);
        public const string ClearError = nameof(Login) + "." + nameof(ClearError);

        public const string PromoteCloud = nameof(Login) + "." + nameof(PromoteCloud);
        public const string CancelPromoteCloud = nameof(Login) + "." + nameof(CancelPromoteCloud);
        public const string DisconnectCloud = nameof(Login) + "." + nameof(DisconnectCloud);
    }

    /// <summary>
    /// message types for QmlMultiLaneView class.
    /// </summary>
    public static class MulitLaneView
    {
        /// <summary>
        /// The prefix is the literal "MultiLaneView." rather than nameof(MulitLaneView), so values
        /// read like "MultiLaneView.LayerChanged". Renaming this class leaves these values
        /// unchanged.
        /// </summary>
        public const string LayerChanged = "MultiLaneView." + nameof(LayerChanged);
        /// <summary>
        /// "MultiLaneView.Zoom" is distinct from "MultiTargetPicture.Zoom" and
        /// "TargetPicture.Zoom", which reuse the constant name under other prefixes.
        /// </summary>
        public const string Zoom = "MultiLaneView." + nameof(Zoom);
        public const string TargetViewSize = "MultiLaneView." + nameof(TargetViewSize);
        public const string CompleteData = "MultiLaneView." + nameof(CompleteData);
    }

    /// <summary>
    /// message types for configutation classes
    /// - MultiStageTotalsComponent
    /// </summary>
    public static class MultiStageTotals
    {
        public const string Data = nameof(MultiStageTotals) + "." + nameof(Data);
        public const string MultiLaneData = nameof(MultiStageTotals) + "." + nameof(MultiLaneData);
    }

    /// <summary>
    /// message types for MultiTargetPicture class.
    /// </summary>
    public static class MultiTargetPicture
    {
        public const string NumberOfTargetsChanged = nameof(MultiTargetPicture) + "." + nameof(NumberOfTargetsChanged);
        /// <summary>
        /// Reads "MultiTargetPicture.LayerChanged", separate from "MultiLaneView.LayerChanged" and
        /// from BrowserMultiLaneView's "BrowserMultiLaneView.CombinedTargetsLayerChanged".
        /// </summary>
        public const string LayerChanged = nameof(MultiTargetPicture) + "." + nameof(LayerChanged);
        public const string Zoom = nameof(MultiTargetPicture) + "." + nameof(Zoom);
        public const string TargetViewSize = nameof(MultiTargetPicture) + "." + nameof(TargetViewSize);
    }

    /// <summary>
    /// message types for nfc components
    /// - Manager
    /// </summary>
    public static class Nfc
    {
        /// <summary>
        /// "Manager" is part of each constant name here, not a nested class, so the key is
        /// "Nfc.ManagerInitTag" with a single dot.
        /// </summary>
        public const string ManagerInitTag = nameof(Nfc) + "." + nameof(ManagerInitTag);
        public const string ManagerWriteTag = nameof(Nfc) + "." + nameof(ManagerWriteTag);
        public const string ManagerEraseTag = nameof(Nfc) + "." + nameof(ManagerEraseTag);
        public const string ManagerCancelWrite = nameof(Nfc) + "." + nameof(ManagerCancelWrite);
        public const string ManagerOpen = nameof(Nfc) + "." + nameof(ManagerOpen);
        public const string ManagerClose = nameof(Nfc) + "." + nameof(ManagerClose);
        public const string ManagerPrepareTag = nameof(Nfc) + "." + nameof(ManagerPrepareTag);
        public const string ManagerRequestCloudSecret = nameof(Nfc) + "." + nameof(ManagerRequestCloudSecret);
        public const string ManagerLoginMode = nameof(Nfc) + "." + nameof(ManagerLoginMode);
        public const string TestEvent = nameof(Nfc) + "." + nameof(TestEvent);

        /// <summary>
        /// From here the constant names drop the Manager part, e.g. "Nfc.Availability" and
        /// "Nfc.TagPresentedPayload".
        /// </summary>
        public const string Availability = nameof(Nfc) + "." + nameof(Availability);
        public const string ManagerPayload = nameof(Nfc) + "." + nameof(ManagerPayload);
        public const string WriteProcedure = nameof(Nfc) + "." + nameof(WriteProcedure);
        public const string DevicesAvailable = nameof(Nfc) + "." + nameof(DevicesAvailable);
        public const string TagPresentedPayload = nameof(Nfc) + "." + nameof(TagPresentedPayload);
    }

    /// <summary>
    /// message types for configutation classes
    /// - ParameterResultsComponent
    /// </summary>
    public static class ParameterResults
    {
        public const string Data = nameof(ParameterResults) + "." + nameof(Data);
        public const string MultiLaneData = nameof(ParameterResults) + "." + nameof(MultiLaneData);
    }

    /// <summary>
    /// message types for QmlPopup class.
    /// </summary>
    public static class Popup
    {
        /// <summary>
        /// Reads "Popup.Message" and, on the next line, "Popup.Acknowledge".
        /// </summary>
        public const string Message = nameof(Popup) + "." + nameof(Message);
        public const string Acknowledge = nameof(Popup) + "." + nameof(Acknowledge);
    }

    /// <summary>
    /// message types for QmlPreCompetition class.
    /// </summary>
    public static class PreCompetition
    {
        public const string Welcome = nameof(PreCompetition) + "." + nameof(Welcome);
        public const string Schedule = nameof(PreCompetition) + "." + nameof(Schedule);
        /// <summary>
        /// "PreCompetition.Countdown" and "RangeClock.Countdown" share the constant name but not
        /// the text, because each takes its own class prefix.
        /// </summary>
        public const string Countdown = nameof(PreCompetition) + "." + nameof(Countdown);
    }

    /// <summary>
    /// message types for configutation classes
    /// - ProgramInfoComponent
    /// </summary>
    public static class ProgramInfo
    {
        public const string Data = nameof(ProgramInfo) + "." + nameof(Data);
        public const string MultiLaneData = nameof(ProgramInfo) + "." + nameof(MultiLaneData);
    }

    /// <summary>
    /// message types for classes in the category "Qml Styles"
    /// - DemoQmlStyles
    /// - DemoQmlChangeLanguage
    /// - DemoBackgroundPicture
    /// </summary>
    public static class QmlStyles
    {
        public const string Styles = nameof(QmlStyles) + "." + nameof(Styles);
        public const string BackgroundPicture = nameof(QmlStyles) + "." + nameof(BackgroundPicture);
        public const string Translations = nameof(QmlStyles) + "." + nameof(Translations);
    }

    /// <summary>
    /// message types for configutation classes
    /// - QmlRangeState
    /// </summary>
    public static class Range
    {
        public const string SetState = nameof(Range) + "." + nameof(SetState);
        public const string GetState = nameof(Range) + "." + nameof(GetState);
        /// <summary>
        /// "Range.State" is neither a prefix nor a suffix of "RangeTimer.State", because the dot
        /// follows "Range" directly. SetState and GetState are separate keys.
        /// </summary>
        public const string State = nameof(Range) + "." + nameof(State);
    }

    /// <summary>
    /// message types for configutation classes
    /// - RangeClockComponent
    /// </summary>
    public static class RangeClock
    {
        public const string Date = nameof(RangeClock) + "." + nameof(Date);
        public const string Config = nameof(RangeClock) + "." + nameof(Config);
        public const string Countdown = nameof(RangeClock) + "." + nameof(Countdown);
    }

    /// <summary>
    /// message types for classes in the category "Range Control Station"
    /// - Qml
    /// </summary>
    public static class RangeControlStation
    {
        /// <summary>
        /// A nested class does not add its enclosing class's name, because nameof gives only the
        /// simple name of what it is given. Indexes uses nameof(RangeControlStation) and so reads
        /// "RangeControlStation.Indexes", with no "Configuration" segment.
        /// </summary>
        public static class Configuration
        {
            public const string Indexes = nameof(RangeControlStation) + ".Indexes";
        }
        /// <summary>
        /// Keys here take only this nested class's name, e.g.
        /// "LaneConfiguration.GenerateSignInQrCode", with no "RangeControlStation." in front.
        /// Another class named LaneConfiguration elsewhere using the same scheme would produce
        /// identical text.
        /// </summary>
        public static class LaneConfiguration
        {
            public const string GenerateSignInQrCode = nameof(LaneConfiguration) + "." + nameof(GenerateSignInQrCode);
            public const string SelectedLaneChanged = nameof(LaneConfiguration) + "." + nameof(SelectedLaneChanged);
            public const string GenerateLaneReport = nameof(LaneConfiguration) + "." + nameof(GenerateLaneReport);
            public const string CancelPollDeviceToken = nameof(LaneConfiguration) + "." + nameof(CancelPollDeviceToken);
            public const string GetLaneConfiguration = nameof(LaneConfiguration) + "." + nameof(GetLaneConfiguration);
            public const string AllLanesState = nameof(LaneConfiguration) + "." + nameof(AllLanesState);

            public const string SignInQrCodeGenerated = nameof(LaneConfiguration) + "." + nameof(SignInQrCodeGenerated);
            public const string DeviceAuthorizationData = nameof(LaneConfiguration) + "." + nameof(DeviceAuthorizationData);
            public const string LaneReportGenerated = nameof(LaneConfiguration) + "." + nameof(LaneReportGenerated);
            public const string StartRemoteSession = nameof(LaneConfiguration) + "." + nameof(StartRemoteSession);
            public const string RemoteSessionClosed = nameof(LaneConfiguration) + "." + nameof(RemoteSessionClosed);
            public const string EnableLaneSelection = nameof(LaneConfiguration) + "." + nameof(EnableLaneSelection);
        }

        /// <summary>
        /// As with LaneConfiguration, the prefix is just "ScattConfiguration.", e.g.
        /// "ScattConfiguration.PairSensorRequest".
        /// </summary>
        public static class ScattConfiguration
        {
            public const string PairSensorRequest = nameof(ScattConfiguration) + "." + nameof(PairSensorRequest);
            public const string UnpairSensorRequest = nameof(ScattConfiguration) + "." + nameof(UnpairSensorRequest);
            public const string GetConfiguration = nameof(ScattConfiguration) + "." + nameof(GetConfiguration);
            /// <summary>
            /// Reads "ScattConfiguration.PairedWithConfigurationChanged". The similar-sounding key
            /// in TimeControlUnit is "TimeControlUnit.PairedWithSettingChanged", which differs in
            /// both parts.
            /// </summary>
            public const string PairedWithConfigurationChanged = nameof(ScattConfiguration) + "." + nameof(PairedWithConfigurationChanged);

        }
        public static class TabBarConfiguration
        {
            public const string ToggleTcuTab = nameof(TabBarConfiguration) + "." + nameof(ToggleTcuTab);
            public const string ActiveTabButtons = nameof(TabBarConfiguration) + "." + nameof(ActiveTabButtons);
        }
        /// <summary>
        /// Keys read like "TimeControlUnit.BrightnessChanged", again with no "RangeControlStation."
        /// in front.
        /// </summary>
        public static class TimeControlUnit
        {
            public const string BrightnessChanged = nameof(TimeControlUnit) + "." + nameof(BrightnessChanged);
            public const string SelectProgramButtonPressed = nameof(TimeControlUnit) + "." + nameof(SelectProgramButtonPressed);
            public const string StartStopButtonPressed = nameof(TimeControlUnit) + "." + nameof(StartStopButtonPressed);
            public const string TcuGroupChanged = nameof(TimeControlUnit) + "." + nameof(TcuGroupChanged);
            public const string AllTcuGroupsSelected = nameof(TimeControlUnit) + "." + nameof(AllTcuGroupsSelected);
            public const string ControlStationConfiguration = nameof(TimeControlUnit) + "." + nameof(ControlStationConfiguration);
            public const string SelectedTcuGroupsChanged = nameof(TimeControlUnit) + "." + nameof(SelectedTcuGroupsChanged);
            public const string SelectedProgramChanged = nameof(TimeControlUnit) + "." + nameof(SelectedProgramChanged);
            public const string PairedWithSettingChanged = nameof(TimeControlUnit) + "." + nameof(PairedWithSettingChanged);
        }
    }

    /// <summary>
    /// message types for classes in the category "Range Scoreboard"
    /// </summary>
    public static class RangeScoreboard
    {
        public const string NoneScreen = nameof(RangeScoreboard) + "." + nameof(NoneScreen);
        public const string AnimationDuration = nameof(RangeScoreboard) + "." + nameof(AnimationDuration);
        public const string RangeTimerVisible = nameof(RangeScoreboard) + "." + nameof(RangeTimerVisible);
    }

    /// <summary>
    /// message types for classes in the category "RangeScoreboardSettings"
    /// </summary>
    public static class RangeScoreboardSettings
    {
        /// <summary>
        /// "RangeScoreboardSettings.TableMapping" does not start with "RangeScoreboard.", because
        /// the dot comes right after each class name, so a prefix test for RangeScoreboard's keys
        /// leaves this one out.
        /// </summary>
        public const string TableMapping = nameof(RangeScoreboardSettings) + "." + nameof(TableMapping);
    }

    /// <summary>
    /// message types for classes in the category "Range Timer"
    /// </summary>
    public static class RangeTimer
    {
        public const string State = nameof(RangeTimer) + "." + nameof(State);
        /// <summary>
        /// The suffix is the literal ".Settings" while the field is named Setting, giving
        /// "RangeTimer.Settings".
        /// </summary>
        public const string Setting = nameof(RangeTimer) + ".Settings";
        public const string Configure = nameof(RangeTimer) + "." + nameof(Configure);
        public const string Start = nameof(RangeTimer) + "." + nameof(Start);
        public const string Pause = nameof(RangeTimer) + "." + nameof(Pause);
        public const string Reset = nameof(RangeTimer) + "." + nameof(Reset);
        public const string Off = nameof(RangeTimer) + "." + nameof(Off);
        public const string AdjustTime = nameof(RangeTimer) + "." + nameof(AdjustTime);
    }

    /// <summary>
    /// message types for QmlRemoteControlMenu class.
    /// </summary>
    public static class RemoteControlMenu
    {
        public const string MenuButtonPressed = nameof(RemoteControlMenu) + "." + nameof(MenuButtonPressed);
        public const string OkButtonPressed = nameof(RemoteControlMenu) + "." + nameof(OkButtonPressed);
        public const string CursorUpButtonPressed = nameof(RemoteControlMenu) + "." + nameof(CursorUpButtonPressed);
        public const string CursorDownButtonPressed = nameof(RemoteControlMenu) + "." + nameof(CursorDownButtonPressed);
        public const string CallButtonPressed = nameof(RemoteControlMenu) + "." + nameof(CallButtonPressed);
        public const string RemoteControlAvailableChanged = nameof(RemoteControlMenu) + "." + nameof(RemoteControlAvailableChanged);
        public const string CloseMenu = nameof(RemoteControlMenu) + "." + nameof(CloseMenu);
    }

    /// <summary>
    /// message types for classes in the category "Running Target Control"
    /// </summary>
    public static class RunningTargetControl
    {
        public const string RequestDemoShot = nameof(RunningTargetControl) + "." + nameof(RequestDemoShot);
        public const string Start = nameof(RunningTargetControl) + "." + nameof(Start);
        /// <summary>
        /// "RunningTargetControl.SetSpeed" is distinct from RunningTargetTest's
        /// "RunningTargetTest.SetSpeed". The same holds for the RunningTime pair.
        /// </summary>
        public const string SetSpeed = nameof(RunningTargetControl) + "." + nameof(SetSpeed);
        public const string RunningTime = nameof(RunningTargetControl) + "." + nameof(RunningTime);
        /// <summary>
        /// nameof(LastShot) resolves to this constant and yields just "LastShot", so the value is
        /// "RunningTargetControl.LastShot", unrelated to the keys in the LastShot class.
        /// </summary>
        public const string LastShot = nameof(RunningTargetControl) + "." + nameof(LastShot);
        public const string EnableElements = nameof(RunningTargetControl) + "." + nameof(EnableElements);
        public const string MovementActive = nameof(RunningTargetControl) + "." + nameof(MovementActive);
    }

    /// <summary>
    /// message types for QmlRunningTargetExercise class.
    /// </summary>
    public static class RunningTargetExercise
    {
        public const string Data = nameof(RunningTargetExercise) + "." + nameof(Data);
        public const string MultiLaneData = nameof(RunningTargetExercise) + "." + nameof(MultiLaneData);
    }

    /// <summary>
    /// message types for QmlRunningTargetTest class.
    /// </summary>
    public static class RunningTargetTest
    {
        public const string MoveLeft = nameof(RunningTargetTest) + "." + nameof(MoveLeft);
        public const string MoveRight = nameof(RunningTargetTest) + "." + nameof(MoveRight);
        public const string MoveCenter = nameof(RunningTargetTest) + "." + nameof(MoveCenter);
        public const string Calibrate = nameof(RunningTargetTest) + "." + nameof(Calibrate);
        public const string SetSpeed = nameof(RunningTargetTest) + "." + nameof(SetSpeed);
        public const string RunningTime = nameof(RunningTargetTest) + "." + nameof(RunningTime);
        public const string Status = nameof(RunningTargetTest) + "." + nameof(Status);
        public const string MoveStatistics = nameof(RunningTargetTest) + "." + nameof(MoveStatistics);
        public const string CloseView = nameof(RunningTargetTest) + "." + nameof(CloseView);
    }

    /// <summary>
    /// message types for classes in the category "ShootingSportsCloud"
    /// </summary>
    public static class ShootingSportsCloud
    {
        /// <summary>
        /// The middle segment is the literal ".OnlineCompetition." (singular) while this class is
        /// OnlineCompetitions, so values read
        /// "ShootingSportsCloud.OnlineCompetition.AvailableSessions". These are the only keys here
        /// with three dot-separated parts.
        /// </summary>
        public static class OnlineCompetitions
        {
            public const string AvailableSessions = nameof(ShootingSportsCloud) + ".OnlineCompetition." + nameof(AvailableSessions);
            public const string GetCompetitionList = nameof(ShootingSportsCloud) + ".OnlineCompetition." + nameof(GetCompetitionList);
            public const string CancelSelection = nameof(ShootingSportsCloud) + ".OnlineCompetition." + nameof(CancelSelection);
        }
    }

    /// <summary>
    /// message types for classes in the category "Shot Detection System Test"
    /// </summary>
    public static class ShotDetectionSystemTest
    {
        public const string Adjust = nameof(ShotDetectionSystemTest) + "." + nameof(Adjust);
        public const string ExecuteTest = nameof(ShotDetectionSystemTest) + "." + nameof(ExecuteTest);
        public const string PaperfeedMove = nameof(ShotDetectionSystemTest) + "." + nameof(PaperfeedMove);
        /// <summary>
        /// "ShotDetectionSystemTest.RequestDemoShot" and "RunningTargetControl.RequestDemoShot" are
        /// different keys despite the shared constant name.
        /// </summary>
        public const string RequestDemoShot = nameof(ShotDetectionSystemTest) + "." + nameof(RequestDemoShot);
        public const string SetDemoDiffusionInM = nameof(ShotDetectionSystemTest) + "." + nameof(SetDemoDiffusionInM);
        public const string SetPaperFeedValueInMm = nameof(ShotDetectionSystemTest) + "." + nameof(SetPaperFeedValueInMm);
        public const string SetBackLightActive = nameof(ShotDetectionSystemTest) + "." + nameof(SetBackLightActive);
        public const string SetBackLightIntensity = nameof(ShotDetectionSystemTest) + "." + nameof(SetBackLightIntensity);
        public const string SetMessage = nameof(ShotDetectionSystemTest) + "." + nameof(SetMessage);
        public const string SetTestData = nameof(ShotDetectionSystemTest) + "." + nameof(SetTestData);
        public const string SetReceivedShotData = nameof(ShotDetectionSystemTest) + "." + nameof(SetReceivedShotData);
        public const string SetStatusChanged = nameof(ShotDetectionSystemTest) + "." + nameof(SetStatusChanged);
        public const string CloseView = nameof(ShotDetectionSystemTest) + "." + nameof(CloseView);
    }

    /// <summary>
    /// message types for shot list components
    /// - LiveShotView
    /// - MultiLaneShotView
    /// - ShotListViewGroup
    /// </summary>
    public static class ShotList
    {
        public const string UpdateShotList = nameof(ShotList) + "." + nameof(UpdateShotList);
        public const string ShotListSettings = nameof(ShotList) + "." + nameof(ShotListSettings);

        /// <summary>
        /// "ShotList.MultiLaneUpdateShotList" is its own key. The single-lane
        /// "ShotList.UpdateShotList" is not a prefix of it, because MultiLane comes first.
        /// </summary>
        public const string MultiLaneUpdateShotList = nameof(ShotList) + "." + nameof(MultiLaneUpdateShotList);
        public const string MultiLaneShotListSettings = nameof(ShotList) + "." + nameof(MultiLaneShotListSettings);

        public const string SelectNextOptionalColumnValue = nameof(ShotList) + "." + nameof(SelectNextOptionalColumnValue);
    }

    /// <summary>
    /// message types for classes in the category "Smart Button"
    /// </summary>
    public static class SmartButton
    {
        /// <summary>
        /// Both nameof parts contribute the same word, giving "SmartButton.SmartButtonControl".
        /// </summary>
        public const string SmartButtonControl = nameof(SmartButton) + "." + nameof(SmartButtonControl);
        public const string PairedDevices = nameof(SmartButton) + "." + nameof(PairedDevices);
        public const string PairingInProgress = nameof(SmartButton) + "." + nameof(PairingInProgress);
        public const string ButtonPressed = nameof(SmartButton) + "." + nameof(ButtonPressed);
    }

    /// <summary>
    /// message types for classes in the category "Splash Screen"
    /// </summary>
    public static class SplashScreen
    {
        /// <summary>
        /// Literal ".Config" and ".Picture" suffixes give "SplashScreen.Config" and
        /// "SplashScreen.Picture". The same ".Config" tail appears in "BusyIndicator.Config",
        /// separated only by the prefix.
        /// </summary>
        public const string SplashScreenConfig = nameof(SplashScreen) + ".Config";
        public const string SplashScreenPicture = nameof(SplashScreen) + ".Picture";
    }

    /// <summary>
    /// message types for svg components
    /// - SvgComponent
    /// - MultiSvgComponent
    /// </summary>
    public static class SvgComponent
    {
        public const string CurrentSvg = nameof(SvgComponent) + "." + nameof(CurrentSvg);
        public const string SvgViewSize = nameof(SvgComponent) + "." + nameof(SvgViewSize);

        /// <summary>
        /// The multi-SVG keys live in this class, so they read "SvgComponent.MultiSvgComplete" and
        /// so on, not under a class name of their own.
        /// </summary>
        public const string MultiSvgComplete = nameof(SvgComponent) + "." + nameof(MultiSvgComplete);
        public const string MultiSvgSingle = nameof(SvgComponent) + "." + nameof(MultiSvgSingle);
        public const string MultiSvgSize = nameof(SvgComponent) + "." + nameof(MultiSvgSize);
    }

    /// <summary>
    /// message types for target picture components
    /// - QmlTargetPicture class.
    /// </summary>
    public static class TargetPicture
    {
        public const string TargetLayerSvg = nameof(TargetPicture) + "." + nameof(TargetLayerSvg);
        public const string HitLayerSvg = nameof(TargetPicture) + "." + nameof(HitLayerSvg);
        public const string InfoLayerSvg = nameof(TargetPicture) + "." + nameof(InfoLayerSvg);
        public const string SvgSize = nameof(TargetPicture) + "." + nameof(SvgSize);
        public const string TrajectoryData = nameof(TargetPicture) + "." + nameof(TrajectoryData);
        public const string Zoom = nameof(TargetPicture) + "." + nameof(Zoom);
        public const string TargetViewSize = nameof(TargetPicture) + "." + nameof(TargetViewSize);
        public const string DrawAimingLine = nameof(TargetPicture) + "." + nameof(DrawAimingLine);
        /// <summary>
        /// "TargetPicture.ZoomFactorChanged" begins with the Zoom key's text "TargetPicture.Zoom",
        /// so only an exact comparison keeps them apart.
        /// </summary>
        public const string ZoomFactorChanged = nameof(TargetPicture) + "." + nameof(ZoomFactorChanged);
    }

    /// <summary>
    /// message types for configutation classes
    /// - TotalsComponent
    /// </summary>
    public static class Totals
    {
        /// <summary>
        /// "Totals.Data" is the tail of both "GroupTotals.Data" and "MultiStageTotals.Data", so an
        /// EndsWith test cannot separate these groups, while an exact comparison can.
        /// </summary>
        public const string Data = nameof(Totals) + "." + nameof(Data);
        public const string MultiLaneData = nameof(Totals) + "." + nameof(MultiLaneData);
    }
}
