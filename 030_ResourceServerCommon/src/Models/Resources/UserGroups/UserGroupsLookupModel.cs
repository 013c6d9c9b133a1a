/*
 * Lists user groups as Text and Value string pairs for lookups; UserGroups stays null until
 * assigned.
 */
using System.Collections.Generic;

namespace ResourceServer.Common.Models.Resources.UserGroups
{
    public class UserGroupsLookupModel
    {
        public List<UserGroupLookupModel> UserGroups { get; set; }

        public class UserGroupLookupModel
        {
            public string Text { get; set; }
            public string Value { get; set; }
        }
    }
}
