using System.Collections.Generic;

namespace ResourceServer.Common.Models
{
    /// <summary>
    /// A list answer of the resource server. Build keeps the given sequence as it is, so a
    /// fallback list and a list read from the server are handed on alike.
    /// </summary>
    public class MultipleItemsResponse<T>
    {
        public IEnumerable<T> Items { get; set; }

        public static MultipleItemsResponse<T> Build(IEnumerable<T> items)
        {
            return new MultipleItemsResponse<T> { Items = items };
        }
    }
}
