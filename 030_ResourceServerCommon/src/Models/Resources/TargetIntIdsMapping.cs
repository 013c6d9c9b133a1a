/*
 * Describes one row of the embedded CSV, mapping an integer target id to a target Guid.
 */
using System;

namespace ResourceServer.Common.Models.Resources
{
    public class TargetIntIdsMapping
    {
        public int Id { get; set; }
        public Guid TargetId { get; set; }
    }
}
