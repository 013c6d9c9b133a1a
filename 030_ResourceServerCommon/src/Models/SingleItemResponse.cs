namespace ResourceServer.Common.Models
{
    /// <summary>
    /// A single-item answer of the resource server; Item may be null when the server sent none
    /// or a fallback of null was used.
    /// </summary>
    public class SingleItemResponse<T>
    {
        public T Item { get; set; }

        public static SingleItemResponse<T> Build(T item)
        {
            return new SingleItemResponse<T> { Item = item };
        }
    }
}
