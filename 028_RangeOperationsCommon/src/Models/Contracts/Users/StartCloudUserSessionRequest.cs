/*
 * Request carrying a member data model, a lane number and an SCloudAuthModel.
 */
using Artemis.Common.DataModels;
using Artemis.Common.DataModels.SCloud;

namespace RangeOperations.Common.Models.Contracts.Users
{
    public class StartCloudUserSessionRequest
    {
        public MemberDataModel Member { get; set; }
        public int Lane { get; set; }

        public SCloudAuthModel AuthModel { get; set; }
    }
}
