/*
 * Result data that adds a backup string and a component definition id.
 */
namespace Hephaistos.Common.ResultData;

public class HephaistosComponentResultData : HephaistosResultData
{
	public string BackupDataString { get; set; } = string.Empty;

	public Guid ComponentDefinitionId { get; set; } = Guid.Empty;
}
