/*
 * Wraps the returned organizations; the property initializer makes a result with none an empty
 * list.
 */
using System.Collections.Generic;

namespace ResourceServer.Common.Models.Resources.Organizations
{
    public class GetAllOrganizationsResponse
    {
        public List<GetOrganizationContract> Organizations { get; set; } = new List<GetOrganizationContract>();
    }
}
