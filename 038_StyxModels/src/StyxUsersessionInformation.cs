/*
 * Links a session id to the StyxUserdata of the user in that session.
 */
namespace StyxModels
{
    public class StyxUsersessionInformation
    {
        public string SessionId { get; set; }
        public StyxUserdata UserData { get; set; }
    }
}
