/*
 * Returns a target's raw bytes together with its id.
 */
using System;

namespace ResourceServer.Common.Models.Resources
{
    public class TargetContentResponse
    {
        public Byte[] Content { get; set; }
        public Guid Id { get; set; }
    }
}
