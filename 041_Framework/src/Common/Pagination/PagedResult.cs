namespace Framework.Common.Pagination;

/// <summary>
/// One page of items and the total number of items over all pages.
/// </summary>
public class PagedResult<T>
{
    public int TotalCount { get; set; }

    public List<T> Items { get; set; } = new List<T>();
}
