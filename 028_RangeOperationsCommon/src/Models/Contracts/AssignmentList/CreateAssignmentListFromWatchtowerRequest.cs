/*
 * Request that carries only the name of the list to create.
 */
namespace RangeOperations.Common.Models.Contracts.AssignmentList;

public class CreateAssignmentListFromWatchtowerRequest
{
	public string Name { get; set; }
}
