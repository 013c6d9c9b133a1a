/*
 * Wraps the member data of one cloud user to synchronize.
 */
using Artemis.Common.DataModels;

namespace ResourceServer.Common.Models.Resources.Users
{
    public class SynchronizeCloudUserContract
    {
        public MemberDataModel Member { get; set; }
    }
}
