/*
 * Wraps the returned user groups; the constructor starts UserGroups empty, so a result with no
 * groups is an empty list.
 */
using System.Collections.Generic;

namespace ResourceServer.Common.Models.Resources.UserGroups
{
    public class GetAllUserGroupsResponse
    {
        public GetAllUserGroupsResponse()
        {
            UserGroups = new List<GetUserGroupContract>();
        }
        public List<GetUserGroupContract> UserGroups { get; set; }
    }
}
