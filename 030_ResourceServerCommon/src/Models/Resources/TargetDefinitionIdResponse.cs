/*
 * Returns only the Guid of a target definition.
 */
using System;

namespace ResourceServer.Common.Models.Resources
{
    public class TargetDefinitionIdResponse
    {
        public Guid TargetDefinitionId { get; set; }
    }
}
