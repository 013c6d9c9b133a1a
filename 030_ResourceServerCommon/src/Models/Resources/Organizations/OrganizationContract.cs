using System;
using ResourceServer.Common.Models.Resources.Shared;

namespace ResourceServer.Common.Models.Resources.Organizations
{
    /// <summary>
    /// Base organization fields. BrireVelTenantId is nullable, so not every organization
    /// carries one.
    /// </summary>
    public class OrganizationContract 
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public string Code { get; set; }

        public Guid? BrireVelTenantId { get; set; }
    }
}
