/*
 * Lists organizations as Text and Value string pairs for lookups; Organizations stays null until
 * assigned.
 */
using System.Collections.Generic;

namespace ResourceServer.Common.Models.Resources.Organizations
{
    public class OrganizationsLookupModel
    {
        public List<OrganizationLookupModel> Organizations { get; set; }

        public class OrganizationLookupModel
        {
            public string Text { get; set; }
            public string Value { get; set; }
        }
    }
}
