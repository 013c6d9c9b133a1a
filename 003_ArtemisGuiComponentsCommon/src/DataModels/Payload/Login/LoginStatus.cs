namespace Artemis.GuiComponents.Common.DataModels.Payload.Login
{
    /// <summary>
    /// This enumeration describes the current state for the login page.
    /// The prefix "Login" is used to express that these states are not generic
    /// to the whole GUI and data-model - they are used to control the login
    /// page within its own context.
    /// </summary>
    public enum LoginStatus
    {
        /// <summary>
        /// First member, so the default state is inactive.
        /// </summary>
        LoginInactive,
        LoginStandBy,
        LoginInput,
        LoginSelectUser,
        LoginQrCode,
        PromoteCloud,
        LoginError,
        LoginBdInactive,
        LoginSelectMember,
        CancelPromoteCloud,
        PromoteCloudUserMismatch
    }
}
