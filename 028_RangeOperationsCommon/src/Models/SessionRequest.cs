/*
 * Request pairing a user data model with a lane number.
 */
using Artemis.Common.DataModels;

namespace RangeOperations.Common.Models
{
    public class SessionRequest
    {
        public UserDataModel User { get; set; }
        public int Lane { get; set; }
    }
}
