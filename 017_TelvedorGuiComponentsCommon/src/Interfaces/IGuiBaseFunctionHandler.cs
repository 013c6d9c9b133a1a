/*
 * Contract for the handler behind the base GUI functions. It exposes a get-only current payload
 * for each setting, such as resolution, language, timers, styles, screenshots and logging,
 * alongside change events and methods that take new values. Names pair up, as with SetResolution,
 * ResolutionPayload and ResolutionPayloadChanged, but the interface itself does not bind them: an
 * implementation decides whether a call updates the property and raises the event.
 * RangeStatePayload, PushScreenshotPayload and FlagListPayload each have an event and a method but
 * no property, so their latest value cannot be read here. ShowPopupWindow is the only member
 * returning a Task, and a separate ProcessPopupWindowResult accepts a PopupWindowResultPayload.
 */
using System;
using System.Threading.Tasks;
using Telvedor.GuiComponents.Common.Payload.BaseFunctions;
using Telvedor.GuiComponents.Common.Payload.RangeState;

namespace Telvedor.GuiComponents.Common.Interfaces;

public interface IGuiBaseFunctionHandler
{
    /// <summary>
    /// The public modifier here and on some later members has no effect, since interface members
    /// are public by default. Marked and unmarked members have the same access.
    /// </summary>
    public SvgRefreshDelayPayload SvgRefreshDelayPayload
    {
        get;
    }

    public LogQtSettingsPayload LogQtSettingsPayload
    {
        get;
    }

    public TriggerScreenshotPayload TriggerScreenshotPayload
    {
        get;
    }

    public ResolutionPayload ResolutionPayload
    {
        get;
    }

    public LanguageResourcePayload LanguageResourcePayload
    {
        get;
    }

    public TimersPayload TimersPayload
    {
        get;
    }

    QmlStylesPayload QmlStylesPayload
    {
        get;
    }

    BackgroundPicturePayload BackgroundPicturePayload
    {
        get;
    }

    DeviceInfoPayload DeviceInfoPayload
    {
        get;
    }

    /// <summary>
    /// A string, matching UpdateDeviceIndex's parameter and the string carried by
    /// SendUpdateDeviceIndexRequest.
    /// </summary>
    string DeviceIndex
    {
        get;
    }

    public StartFrontendPayload StartFrontendPayload
    {
        get;
    }

    public DeviceMetaLayoutInformationPayload DeviceMetaLayoutInformationPayload
    {
        get;
    }

    event EventHandler<string> SendUpdateDeviceIndexRequest;

    event EventHandler<ShowPopupWindowPayload> ShowPopupWindowRequest;

    event EventHandler<string> ShowViewRequest;

    event EventHandler<QmlStylesPayload> SendSetStylesRequest;

    event EventHandler<BackgroundPicturePayload> SendSetBackgroundPictureRequest;

    event EventHandler<TimersPayload> SendTimerRequest;

    event EventHandler<ResolutionPayload> ResolutionPayloadChanged;

    event EventHandler<LanguageResourcePayload> LanguageResourcePayloadChanged;

    event EventHandler<RangeStatePayload> RangeStatePayloadChanged;

    event EventHandler<TriggerScreenshotPayload> TriggerScreenshotPayloadChanged;

    event EventHandler<PushScreenshotPayload> PushScreenshotPayloadChanged;

    event EventHandler<DeviceInfoPayload> DeviceInfoPayloadChanged;

    event EventHandler<LogQtSettingsPayload> LogQtSettingsPayloadChanged;

    event EventHandler<SvgRefreshDelayPayload> SvgRefreshDelayPayloadChanged;

    event EventHandler<FlagListPayload> FlagListPayloadChanged;

    public event EventHandler<DeviceMetaLayoutInformationPayload> DeviceMetaLayoutInformationPayloadChanged;

    public event EventHandler<StartFrontendPayload> StartFrontendPayloadChanged;

    public void SetResolution(ResolutionPayload payload);

    public void SetLanguageResource(LanguageResourcePayload payload);

    void UpdateDeviceIndex(string deviceIndex);

    void UpdateRangeState(RangeStatePayload payload);

    void TriggerScreenshot(TriggerScreenshotPayload payload);

    void PushScreenshot(PushScreenshotPayload payload);

    void SendDeviceInfo(DeviceInfoPayload payload);

    void SendLogQtSettings(LogQtSettingsPayload logQtSettingsPayload);

    void SendSvgRefreshDelaySettings(SvgRefreshDelayPayload svgRefreshDelayPayload);

    void SendFlagListTest(FlagListPayload flagListPayload);

    void SendSetBackgroundPicture(BackgroundPicturePayload backgroundPicturePayload);

    void SendSetStyles(QmlStylesPayload qmlStylesPayload);

    void SendTimer(TimersPayload timersPayload);

    void ProcessPopupWindowResult(PopupWindowResultPayload popupWindowResultPayload);

    void ShowView(string viewIdent);

    /// <summary>
    /// The interface gives the returned int no meaning, and a caller only gets it once the task
    /// completes.
    /// </summary>
    Task<int> ShowPopupWindow(ShowPopupWindowPayload payload);

    public void SetDeviceMetaLayoutInformation(DeviceMetaLayoutInformationPayload payload);

    public void StartFrontEnd(StartFrontendPayload payload);
}
