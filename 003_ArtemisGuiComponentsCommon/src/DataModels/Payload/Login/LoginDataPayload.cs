/*
 * Login page state: status, available and current users, error, QR code, cloud user info and two
 * mode flags. Object properties start as new instances, not null.
 */
using Artemis.Common.DataModels;
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace Artemis.GuiComponents.Common.DataModels.Payload.Login;

public class LoginDataPayload
{
    /// <summary>
    /// Makes System.Text.Json write LoginStatus by member name rather than by number.
    /// </summary>
    [JsonConverter(typeof(JsonStringEnumConverter))]
    public LoginStatus LoginStatus { get; set; }

    public List<UserDataModel> AvailableUsers { get; set; } = new List<UserDataModel>();

    public UserDataModel CurrentUser { get; set; } = new UserDataModel();

    public TypedError ErrorMessage { get; set; } = new TypedError(); 

    public QrCodeWithUserCode GeneratedQrCodeWithUserCode { get; set; } = new QrCodeWithUserCode();

    public bool GuestLoginFromBd { get; set; }

    public CloudUserInfo CloudUserInfo { get; set; } = new CloudUserInfo();

    public bool LocalDeviceLogin { get; set; }
}
