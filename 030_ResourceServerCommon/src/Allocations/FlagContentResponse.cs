using System;

namespace ResourceServer.Common.Allocations
{
    /// <summary>
    /// Response pairing the raw bytes of a flag picture with its Guid.
    /// </summary>
    public class FlagContentResponse
    {
        public Guid Id { get; set; }
        public byte[] Content { get; set; }
    }
}
