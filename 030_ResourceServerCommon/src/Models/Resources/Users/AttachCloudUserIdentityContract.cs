/*
 * Wraps the cloud user identity to attach in a single UserIdentity property.
 */
using Artemis.Common.DataModels.SCloud;

namespace ResourceServer.Common.Models.Resources.Users
{
    public class AttachCloudUserIdentityContract
    {
        public AttachCloudUserIdentityModel UserIdentity { get; set; }
    }
}
