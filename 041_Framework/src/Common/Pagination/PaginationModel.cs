namespace Framework.Common.Pagination;

/// <summary>
/// Which page of a paged request is wanted.
/// </summary>
public class PaginationModel
{
}
