namespace Framework.Common.DataSource.DevExtreme;

/// <summary>
/// The load options of a DevExtreme-style data source request, sent as JSON in the query.
/// </summary>
public class DevExtremeLoadOptions
{
}
