using System.Collections;

namespace Framework.Common.DataSource;

/// <summary>
/// The answer of a DevExtreme-style data source; the member names are the JSON names on the wire.
/// </summary>
public class LoadResult
{
    public IEnumerable data { get; set; }

    public int totalCount { get; set; }
}

public class LoadResult<T> : LoadResult, IPagingResult<T>
{
    public LoadResult(List<T> data, int totalCount)
    {
        this.data = data;
        this.totalCount = totalCount;
    }
}
