using System.Collections.Generic;

namespace ResourceServer.Common.Models
{
    /// <summary>
    /// One page of users and the number of users over all pages.
    /// </summary>
    public class GetAllUsersResponse
    {
        public List<UserContract> Users { get; set; } = new List<UserContract>();
        public int TotalCount { get; set; }
    }
}
