using System;

namespace ResourceServer.Common.ModelSearchContracts
{
    /// <summary>
    /// A resource found by a search, shown by its text and comment.
    /// </summary>
    public class ResourceTextAndCommentRepresentation
    {
        public Guid Id { get; set; }
        public string Text { get; set; }
        public string Comment { get; set; }
    }
}
