/*
 * Groups i18n message keys for errors: one for an unavailable service and several for failures to
 * start a firer session. They are nested by area, so callers write, for example,
 * RangeOperationsErrors.StartFirerSession.UnknownLane.
 */
namespace RangeOperations.Common;

public static class RangeOperationsErrors
{
    public static class Service
    {
        public const string ServiceUnavailable = "i18n.Generic.RangeOperations.ServiceUnavailable";
    }

    public static class StartFirerSession
    {
        public const string Generic = "i18n.Generic.UserSessionService.FirerSessionFailed.Generic";
        public const string UnknownLane = "i18n.Generic.UserSessionService.FirerSessionFailed.UnknownLane";
        public const string UnknownUser = "i18n.Generic.UserSessionService.FirerSessionFailed.UnknownUser";
        public const string GetUserById = "i18n.Generic.UserSessionService.FirerSessionFailed.GetUserById";
        /// <summary>
        /// Key for more than one request arriving when a session is started.
        /// </summary>
        public const string MultipleRequests =
            "i18n.Generic.UserSessionService.FirerSessionFailed.MultipleRequests";
        /// <summary>
        /// Key for a session start blocked by a flexible assignment list.
        /// </summary>
        public const string BlockedByFlexibleAssignmentList =
            "i18n.Generic.UserSessionService.FirerSessionFailed.BlockedByFlexibleAssignmentList";
    }
}
