/*
 * Carries the fields needed to create an organization, including its cloud id and whether it is a
 * system organization.
 */
using System;

namespace ResourceServer.Common.Models.Resources.Organizations
{
    public class CreateOrganizationContract
    {
        public string Name { get; set; }
        public string Code { get; set; }
        public Guid CloudId { get; set; }
        public bool SystemOrganization { get; set; }
    }
}
