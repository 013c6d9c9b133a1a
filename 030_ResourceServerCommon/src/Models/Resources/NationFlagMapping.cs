using System;

namespace ResourceServer.Common.Models.Resources
{
    /// <summary>
    /// One row of the embedded nations CSV that StaticResourceMappings reads: a nation and the
    /// Guid of its static flag. Property names must match the CSV headers.
    /// </summary>
    public class NationFlagMapping
    {
        public Guid Id { get; set; }
        public Guid? StaticFlagMapping { get; set; }
    }
}
