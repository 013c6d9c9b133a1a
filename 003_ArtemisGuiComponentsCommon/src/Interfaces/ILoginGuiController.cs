using Artemis.Common.DataModels;
using Artemis.Common.DataModels.SCloud;
using Artemis.GuiComponents.Common.DataModels;
using Artemis.GuiComponents.Common.DataModels.Payload.Login;
using Artemis.GuiComponents.Common.DataModels.Payload.QrAuthorization;
using Artemis.GuiComponents.Common.TypeDefinitions;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Artemis.GuiComponents.Common.Interfaces;

/// <summary>
/// Cloud link states shown on the login screen.
/// </summary>
public enum CloudConnectionState
{
    Disconnected,

    Connected,

    ConnectionError,

    ConnectionWarning
}

/// <summary>
/// PromoteWithCloudId lets promotion use a cloud id.
/// </summary>
public enum CloudPromoteState
{
    PromoteDisabled,
    PromoteEnabled,
    PromoteWithCloudId
}

/// <summary>
/// Controls login state and cloud session; mode setters affect what the login screen offers.
/// </summary>
public interface ILoginGuiController
{
    // Events
    event EventHandler LoginConfigurationChanged;

    event EventHandler LoggedInStatusChanged;

    event EventHandler UserSessionInformationChanged;

    event EventHandler CloudPromoteStateChanged;

    event EventHandler CloudConnectionStateChanged;

    // Propertys
    bool CurrentlyLoggedIn { get; }

    string CurrentErrorMessage { get; }

    LoginConfiguration CurrentLoginConfiguration { get; }

    /// <summary>
    /// Settable as well as derived from login calls.
    /// </summary>
    bool IsBdGuestLogin { get; set; }

    CloudPromoteState CloudPromote { get; set; }

    CloudConnectionState CloudConnection { get; set; }

    // Methods
    Task<List<UserDataModel>> GetAvailableUsersForPinId(string id);

    /// <summary>
    /// Gets the organizations the authorized user belongs to.
    /// </summary>
    Task<UserMemberships> GetUserOrganizations(AuthorizationPayload payload);

    /// <summary>
    /// This function is used to login the given user.
    /// In standard mode this function is idempotent. That means, if you pass
    /// the current logged in user, no changes are applied.
    /// If the login with BD guest mode is active and the current user is requested for login,
    /// the login with BD guest mode is reset.
    /// </summary>
    /// <param name="user">User information to login</param>
    Task LoginWithUser(UserDataModel user);

    /// <summary>
    /// Logs in the member within one organization and returns that user.
    /// </summary>
    Task<UserDataModel> LoginWithUser(string memberId, Guid organizationId);

    Task LoginWithUserOrganization(CloudOrganizationSelectedPayload organizationSelectedPayload);

    /// <summary>
    /// Promotes the current session to a cloud session.
    /// </summary>
    Task PromoteCloudUserSession(PromoteCloudUserSessionPayload payload);

    Task DisconnectCloudUserSession();

    Task AttachCloudUserIdentity(AttachCloudUserIdentityPayload payload);

    Task Logout();

    /// <summary>
    /// This function is used to login the as BD guest.
    /// In BD guest mode this function is idempotent. That means, if you login
    /// another time with BD guest, no changes are applied.
    /// If the login with BD guest mode is active and the current user is requested for login,
    /// the login with BD guest mode is reset.
    /// </summary>
    Task LoginAsGuest();

    /// <summary>
    /// Starts QR login; CancelLoginWithQrCode stops it.
    /// </summary>
    QrCodeWithUserCode InitiateLoginWithQrCode();

    void CancelLoginWithQrCode();

    void ActivateLoginScreen(bool active);

    void SetLoginAsGuestAllowed(bool active);

    void SetLoginWithPinAllowed(bool active);

    void SetLoginWithQrCodeAllowed(bool active);

    /// <summary>
    /// Sets whether login is driven by remote control.
    /// </summary>
    void SetLoginRemoteControlled(bool active);

    void SetCloudConnectionState(CloudConnectionState cloudConnectionState);

    void SetCloudPromoteState(CloudPromoteState cloudPromoteState);
}
