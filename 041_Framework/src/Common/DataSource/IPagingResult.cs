namespace Framework.Common.DataSource;

/// <summary>
/// One page of a data source.
/// </summary>
public interface IPagingResult<T>
{
}
