/*
 * Request naming a session and a lane together with an SCloudAuthModel.
 */
using Artemis.Common.DataModels.SCloud;
using System;

namespace RangeOperations.Common.Models.Contracts.Users
{
    public class PromoteCloudUserSessionRequest
    {
        public Guid SessionId { get; set; }
        public int Lane { get; set; }

        public SCloudAuthModel AuthModel { get; set; }
    }
}
