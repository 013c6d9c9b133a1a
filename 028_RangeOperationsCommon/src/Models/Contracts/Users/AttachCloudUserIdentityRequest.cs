/*
 * Request wrapping one AttachCloudUserIdentityModel.
 */
using Artemis.Common.DataModels.SCloud;

namespace RangeOperations.Common.Models.Contracts.Users
{
    public class AttachCloudUserIdentityRequest
    {
        public AttachCloudUserIdentityModel UserIdentity { get; set; }
    }
}
